using System;
using System.IO;
using System.Linq;
using NAudio.Midi;
using Xunit;

public class MatchTest
{
    [Fact]
    public void MatchIsSavedAsOneMidiFile()
    {
        var log = new StringWriter();
        // Output is captured before the match starts because the stub logger writes through
        // Console.
        Console.SetOut(log);
        // Stage (0,0)-(100,100); channel is the team (RED 0, BLUE 1, GREEN 3, NONE 4).
        LLBlaze.Program.Play(new StringReader("0 0 100 RED\n1 50 50 -\n2 -\n70 100 100 BLUE\n130 25 75 GREEN"));

        Assert.Contains("Hello, World!", log.ToString());
        // The newest file is taken, since earlier runs may have left other .mid files in this
        // folder.
        FileInfo file = new DirectoryInfo("ModdingFolder/LLBMidiMaker").GetFiles("*.mid").MaxBy(f => f.LastWriteTimeUtc);
        var midi = new MidiFile(file.FullName, false);
        Assert.Equal(1, midi.FileFormat);
        Assert.Equal(60, midi.DeltaTicksPerQuarterNote);
        // "tick command channel key velocity": a note-on comes 60 ticks a second after the match started.
        Assert.Equal(new[]
        {
            "0 NoteOn 0 0 0", "1 NoteOff 0 0 0",
            "60 NoteOn 4 63 63", "61 NoteOff 4 63 0",
            "4200 NoteOn 1 0 127", "4201 NoteOff 1 0 0",
            "7800 NoteOn 3 31 31", "7801 NoteOff 3 31 0",
            "7801 EndTrack",
        }, midi.Events[0].Select(e => e is NoteEvent n
            ? $"{e.AbsoluteTime} {e.CommandCode} {e.Channel - 1} {n.NoteNumber} {n.Velocity}"
            : $"{e.AbsoluteTime} {((MetaEvent)e).MetaEventType}"));
    }
}

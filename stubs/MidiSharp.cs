// Stand-in for MidiSharp: the plug-in's MIDI events, whose file NAudio.Midi writes.
using System.Collections.Generic;
using System.IO;
using MidiSharp.Events;
using N = NAudio.Midi;

namespace MidiSharp
{
    public enum Format { Zero, One, Two }

    public class MidiTrack
    {
        public List<MidiEvent> Events { get; } = new();
    }

    public class MidiSequence
    {
        private readonly N.MidiEventCollection events;
        public MidiSequence(Format format, int division) => events = new N.MidiEventCollection((int)format, division);
        public List<MidiTrack> Tracks { get; } = new();

        public void Save(Stream stream)
        {
            foreach (MidiTrack track in Tracks)
            {
                // NAudio counts absolute times: add the deltas up.
                long time = 0;
                IList<N.MidiEvent> added = events.AddTrack();
                foreach (MidiEvent e in track.Events)
                {
                    e.Event.AbsoluteTime = time += e.DeltaTime;
                    added.Add(e.Event);
                }
            }
            N.MidiFile.Export(stream, events);
        }
    }
}

namespace MidiSharp.Events
{
    public class MidiEvent
    {
        internal MidiEvent(long deltaTime, N.MidiEvent e) { DeltaTime = deltaTime; Event = e; }
        // Ticks since the event before it in its track.
        public long DeltaTime { get; }
        internal N.MidiEvent Event { get; }
    }
}

namespace MidiSharp.Events.Meta
{
    public class EndOfTrackMetaMidiEvent : MidiEvent
    {
        public EndOfTrackMetaMidiEvent(long deltaTime) : base(deltaTime, new N.MetaEvent(N.MetaEventType.EndTrack, 0, 0)) { }
    }
}

namespace MidiSharp.Events.Voice.Note
{
    public static class NoteVoiceMidiEvent
    {
        // A note on, channel from 0 (NAudio's from 1), then its note off duration ticks later.
        public static MidiEvent[] Complete(long deltaTime, byte channel, byte velocity, byte key, long duration) => new[]
        {
            new MidiEvent(deltaTime, new N.NoteEvent(0, channel + 1, N.MidiCommandCode.NoteOn, key, velocity)),
            new MidiEvent(duration, new N.NoteEvent(0, channel + 1, N.MidiCommandCode.NoteOff, key, 0)),
        };
    }
}

/*
 * Records each match's ball movement as a MIDI file. While a match runs, every fixed physics step
 * turns the first ball's position and last hitter's team into a short note on one track. When the
 * match ends, the track is closed and saved into the mod's folder. FixedUpdate sets the order:
 * InitMidiSequence prepares the file, track and start time, RegisterFrameMidi adds notes, and
 * EndMidiSequence writes them out and clears that state.
 */
using BepInEx;
using BepInEx.Logging;
using LLBML.Math;
using LLBML.States;
using LLBML.Utils;
using MidiSharp;
using MidiSharp.Events;
using MidiSharp.Events.Meta;
using MidiSharp.Events.Voice.Note;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using BepInEx.Bootstrap;
using LLBML;
using LLBML.Players;

namespace LLBMidiMaker 
{
    [BepInPlugin(PluginInfos.PLUGIN_ID, PluginInfos.PLUGIN_NAME, PluginInfos.PLUGIN_VERSION)]
    [BepInDependency(LLBML.PluginInfos.PLUGIN_ID, BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency(LLBML.PluginInfos.PLUGIN_MODMENU_ID, BepInDependency.DependencyFlags.SoftDependency)]
    [BepInProcess("LLBlaze.exe")]
    public class LLBMidiMaker : BaseUnityPlugin
    {

        // Awake is called once when both the game and the plugin are loaded
        void Awake()
        {
            Instance = this;
            Log = this.Logger;
            ModdingFolder = LLBML.Utils.ModdingFolder.GetModSubFolder(this.Info);

            this.Logger.LogInfo("Hello, World!");
            HarmonyLib.Harmony harmony = new HarmonyLib.Harmony(PluginInfos.PLUGIN_ID);
        }

        /// <summary>
        /// Makes FixedUpdate run InitMidiSequence once on entering a match and EndMidiSequence once
        /// on leaving it.
        /// </summary>
        private bool initialized_midi = false;
        private FileInfo midiFile;
        private float startTime;
        private MidiTrack track;


        public static LLBMidiMaker Instance { get; private set; }

        public static ManualLogSource Log { get; private set; }
        internal static DirectoryInfo ModdingFolder { get; private set; }


        private void FixedUpdate()
        {
            if (GameStates.IsInMatch())
            {
                if (!initialized_midi)
                {
                    InitMidiSequence();
                    initialized_midi = true;
                }
                RegisterFrameMidi();
            }
            else
            {
                if (initialized_midi)
                {
                    this.initialized_midi = false;
                    EndMidiSequence();
                }
            }
        }

        // Time.time is in seconds
        private long DeltaTime
        {
            // Ticks, 60 a second since the match started, less those the track already holds.
            get => (long)((Time.time - startTime) * 60) - track.Events.Sum(e => e.DeltaTime);
        }

        /// <summary>
        /// Maps toScale linearly from lowRange..highRange onto 0..127 with integer arithmetic; e.g.
        /// 500 in 0..1000 gives 500*127/1000 = 63.
        /// </summary>
        private byte scaleToByte(int toScale, int lowRange, int highRange)
        {
            toScale = toScale - lowRange;
            highRange = highRange - lowRange;
            return (byte)(toScale * 127 / highRange);
        }

        private void InitMidiSequence()
        {

            // Names the file after the current UTC time in sortable form, with colons replaced by
            // dashes because Windows file names cannot contain colons.
            midiFile = new FileInfo(Path.Combine(ModdingFolder.FullName, DateTime.Now.ToUniversalTime().ToString("s").Replace(':', '-') + ".mid"));
            track = new MidiTrack();
            startTime = Time.time;
        }


        private void RegisterFrameMidi()
        {
            if (BallApi.BallsActivelyInMatch())
            {
                var ball = BallApi.GetBall(0);
                if (ball != null)
                {
                    Vector2f stageMin = World.instance.stageMin;
                    Vector2f stageMax = World.instance.stageMax;
                    Vector2f position = ball.entityData.position;
                    var controller = ball.GetLastPlayerHitter();
                    // The last hitter's team becomes the MIDI channel, falling back to Team.NONE
                    // when nobody has hit the ball yet.
                    byte controllerId = (byte) (controller != null ? (Team)controller.GetTeam() : Team.NONE);
                    byte velocity = scaleToByte((int)(long)position.x, (int)(long)stageMin.x, (int)(long)stageMax.x);
                    // The bounds are swapped here, so a ball at stageMax.y gives key 0 and one at
                    // stageMin.y gives 127.
                    byte key = scaleToByte((int)(long)position.y, (int)(long)stageMax.y, (int)(long)stageMin.y);
                    // DeltaTime counts ticks since the start, minus those already stored, so each
                    // note sits relative to the previous event; 2 seconds in with 100 ticks stored
                    // gives 120 - 100 = 20.
                    foreach (MidiEvent m in NoteVoiceMidiEvent.Complete(this.DeltaTime, controllerId, velocity, key, 1))
                        this.track.Events.Add(m);
                }
            }
        }

        private void EndMidiSequence()
        {
            this.track.Events.Add(new EndOfTrackMetaMidiEvent(this.DeltaTime));

            // Uses a division of 60 ticks per quarter note, the same 60 that DeltaTime counts per
            // second.
            MidiSharp.MidiSequence sequence = new MidiSharp.MidiSequence(MidiSharp.Format.One, 60);
            sequence.Tracks.Add(this.track);
            Logger.LogDebug("sequence tracks: " + sequence);

            using (Stream stream = this.midiFile.OpenWrite())
            {
                sequence.Save(stream);

            }
            // Clears the recording state so the next match starts with a fresh track and file.
            sequence = null;
            track = null;
            this.midiFile = null;
            this.startTime = -1;
        }


    }


}

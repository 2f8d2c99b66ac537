// Stand-in for FMOD Studio and its Unity integration: an event instance is a handle (a struct) over a plain record of
// the event; an empty handle does nothing. Nothing is heard: what plays and each parameter change is printed.
using System;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public sealed class EventRefAttribute : Attribute { }

    public static class RuntimeManager
    {
        public static EventInstance CreateInstance(string path) => new EventInstance(path);

        public static void PlayOneShot(string path, Vector3 position) => Console.WriteLine($"FMOD: one-shot {path} at {position}");
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public struct PARAMETER_ID
    {
        internal string name;
    }

    public struct PARAMETER_DESCRIPTION
    {
        public string name;
        public PARAMETER_ID id;
    }

    public struct EventDescription
    {
        internal string path;

        /// <summary>
        /// Any name yields a description here; FMOD Studio reports an error for a parameter the
        /// event lacks.
        /// </summary>
        public void getParameterDescriptionByName(string name, out PARAMETER_DESCRIPTION parameter) =>
            parameter = path == null ? default : new PARAMETER_DESCRIPTION { name = name, id = new PARAMETER_ID { name = name } };
    }

    public struct EventInstance
    {
        private readonly PlayingEvent playing;

        internal EventInstance(string path) => playing = new PlayingEvent { path = path };

        public void getDescription(out EventDescription description) => description = new EventDescription { path = playing?.path };
        public void start() => playing?.Say("start");
        public void stop(STOP_MODE mode) => playing?.Say($"stop ({mode})");
        /// <summary>
        /// Empty here; FMOD Studio frees the instance once it stops.
        /// </summary>
        public void release() { }

        public void setParameterByID(PARAMETER_ID id, float value)
        {
            if (playing == null || id.name == null)
                return;
            playing.parameters[id.name] = value;
            playing.Say($"{id.name} = {value}");
        }

        public void getParameterByID(PARAMETER_ID id, out float value) =>
            value = playing != null && id.name != null && playing.parameters.TryGetValue(id.name, out var set) ? set : 0f;
    }

    internal sealed class PlayingEvent
    {
        public string path;
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void Say(string what) => Console.WriteLine($"FMOD: {path} {what}");
    }
}

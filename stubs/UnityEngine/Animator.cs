// Stand-in for UnityEngine's Animator (the Unity engine is not part of this repo).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Host side: what the game asked the animator to do.
        public List<string> PlayedStates { get; } = new List<string>();

        // Host side: the parameters set, by name.
        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

        public void Play(string stateName) => PlayedStates.Add(stateName);

        public void SetBool(string name, bool value) => Parameters[name] = value;

        public void SetFloat(string name, float value) => Parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(PlayedStates.Count > 0 ? PlayedStates[PlayedStates.Count - 1] : null);
        }
    }
}

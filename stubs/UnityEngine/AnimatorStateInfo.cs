// Stand-in for UnityEngine's AnimatorStateInfo (the Unity engine is not part of this repo).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string _stateName;

        internal AnimatorStateInfo(string stateName)
        {
            _stateName = stateName;
        }

        public bool IsName(string name) => _stateName == name;
    }
}

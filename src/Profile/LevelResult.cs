/*
 * Holds one level's outcome as a serializable record: its name, whether it was completed and its
 * star count, each behind a plain get/set property with no validation.
 */
using System;

namespace Profile
{
    [Serializable]
    public class LevelResult
    {
        private string _levelName;
        private bool _complete;
        private int _starsCount;

        public string LevelName 
        { 
            get =>  _levelName;
            set => _levelName = value;
        }

        public bool Complete
        {
            get => _complete;
            set => _complete = value;
        }

        public int StarsCount
        {
            get => _starsCount;
            set => _starsCount = value;
        }
    }
}

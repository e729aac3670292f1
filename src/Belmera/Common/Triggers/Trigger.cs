/*
 * Asset base for triggers; each one supplies its handler through GetHandler.
 */
using UnityEngine;

namespace Belmera.Common.Triggers
{
    public abstract class Trigger : ScriptableObject
    {
        public abstract ITriggerHandler GetHandler();
    }
}

/*
 * Event whose target is a GameObject, typed by DruidEventType.
 */
using Belmera.Common.Events;
using UnityEngine;

namespace Level
{
    public class DruidEvent : BaseEvent<DruidEventType, GameObject>
    {
        public DruidEvent(DruidEventType eventType, GameObject target) : base(eventType, target)
        {
        }
    }
}

/*
 * A component whose single method carries a Button attribute and only logs a message.
 */
using UnityEngine;

namespace EasyButtons
{
    public class CustomEditorButtonsExample : MonoBehaviour
    {
        [Button("Custom Editor Example")]
        void SayHello()
        {
            Debug.Log("Hello from custom editor");
        }
    }
}

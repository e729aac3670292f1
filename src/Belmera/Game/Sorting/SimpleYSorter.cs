using UnityEngine;

namespace Belmera.Game.Sorting
{
    public class SimpleYSorter : MonoBehaviour
    {
        private void Update()
        {
            GetComponent<Renderer>().sortingOrder = (int)(-transform.position.y * 100);
        }
    }
}

// Stand-in for the CorgiController plug-in class, which can't be had here: only the collider resize
// that ResizeController calls. Its physics and movement are not rebuilt.
using UnityEngine;

namespace MoreMountains.CorgiEngine {
    public class CorgiController : MonoBehaviour {
        // The collider's size, as the scene or the last resize set it
        public Vector2 colliderSize;

        public void ResizeCollider(Vector2 newSize) {
            colliderSize = newSize;
        }
    }
}

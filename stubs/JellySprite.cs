// Stand-in for the JellySprite soft-body plug-in class, which can't be had here: only Scale, which
// resizes the body by a factor relative to its current size. Its mesh and reference points are
// rendering and are not rebuilt, so scaleChildren has nothing to act on.
using UnityEngine;

public class JellySprite : MonoBehaviour {
    public void Scale(float scaleRatio, bool scaleChildren) {
        transform.localScale = transform.localScale * scaleRatio;
    }
}

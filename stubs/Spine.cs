// Stand-in for the Spine skeleton runtime, not the runtime itself: a renderer holds its
// skeleton's bones by name, set by the scene's code; nothing animates them.
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
    public class Bone {
        public float worldX, worldY, rotation;
    }
}

public class SkeletonRenderer : MonoBehaviour {
    public Dictionary<string, Spine.Bone> bones = new Dictionary<string, Spine.Bone>();
}

public static class SpineBone {
    public static Spine.Bone GetBone(string name, SkeletonRenderer renderer) {
        return renderer.bones[name];
    }
}

// Stand-in for the Unity engine (UnityEngine): sound and renderers. Nothing is heard or drawn; they
// keep the state the scripts set. AudioSource.lastPlayed serves the tests alone.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public bool mute;
        public AudioClip clip;
        /// <summary>The clip this source played last.</summary>
        public AudioClip lastPlayed { get; private set; }
        public void Play() => lastPlayed = clip;
        public void PlayOneShot(AudioClip oneShot) => lastPlayed = oneShot;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class TrailRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }
}

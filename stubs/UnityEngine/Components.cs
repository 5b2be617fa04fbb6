// Stand-in for the Unity engine (not Unity's code): colliders, camera, renderer, animator, audio and UI
// text. Nothing is drawn or played: the console shows text changes and sounds.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Renderer : Behaviour
    {
    }

    // An orthographic view around the camera's position: orthographicSize up and down, times aspect across.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    // No animation is played.
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }

        public void SetInteger(string name, int value)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound: " + clip?.name);
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class SerializeField : System.Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;

        // The console is the screen: a new text is printed.
        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown)
                {
                    System.Console.WriteLine(value);
                }
                shown = value;
            }
        }
    }
}

namespace UnityEngine.Events
{
}

namespace UnityEngine.Rendering
{
}

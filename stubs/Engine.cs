// Stand-in for the Unity engine's services and built-in components (Debug, the inspector attributes,
// JsonUtility, Resources, Application, PlayerPrefs, audio, bodies, colliders, Camera, Sprite);
// written from the project's calls, not from the engine's source. There is no physics engine or
// renderer: the host sends the trigger messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    public class CreateAssetMenuAttribute : Attribute {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>
    /// Unity's rule: public instance fields only, and no dictionaries, delegates or interface-typed
    /// fields.
    /// </summary>
    public static class JsonUtility {
        class UnityFields : DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(field => !field.FieldType.IsInterface
                    && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                    && !(field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>))).Cast<MemberInfo>().ToList();
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
            ContractResolver = new UnityFields(), ObjectCreationHandling = ObjectCreationHandling.Replace
        };
        public static string ToJson(object obj, bool prettyPrint = false) {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        public static T FromJson<T>(string json) {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }

    public class TextAsset : Object {
        public string text { get; }
        public TextAsset(string text) {
            this.text = text;
        }
    }

    /// <summary>
    /// Reads the files under Resources/ beside the program.
    /// </summary>
    public static class Resources {
        public static T Load<T>(string path) where T : TextAsset {
            return LoadAll<T>(Path.GetDirectoryName(path)).FirstOrDefault(asset => asset.name == Path.GetFileName(path));
        }
        public static T[] LoadAll<T>(string path) where T : TextAsset {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(file => file)
                .Select(file => (T)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) }).ToArray();
        }
    }

    public static class Application {
        /// <summary>
        /// Settable here, so that tests may point it at a temporary folder.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "VoxelGame");
        public static string version = "0.1";
        public static void Quit() {
            EngineLoop.quit = true;
        }
    }

    public static class PlayerPrefs {
        public static void DeleteAll() {
            File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs"));
        }
    }

    public class AudioClip : Object {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// A clip plays for its length of Time.
    /// </summary>
    public class AudioSource : Component {
        public float volume = 1;
        public AudioClip clip;
        float playingUntil;
        public bool isPlaying => Time.time < playingUntil;
        public void Play() {
            playingUntil = Time.time + clip.length;
        }
    }

    /// <summary>
    /// Moved by the host loop along its velocity, under gravity, unless kinematic.
    /// </summary>
    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    /// <summary>
    /// Move shifts the transform without collision.
    /// </summary>
    public class CharacterController : Collider {
        public float radius = 0.5f;
        public float height = 2;
        public void Move(Vector3 motion) {
            transform.position += motion;
        }
    }

    public class Camera : Behaviour {
        public static Camera main => EngineLoop.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public class Sprite : Object { }
}

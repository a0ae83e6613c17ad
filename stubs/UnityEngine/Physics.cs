// Stand-in for Unity's physics, plainly: box colliders as axis-aligned boxes, RaycastAll against them, and
// OnTriggerEnter/Stay/Exit between overlapping colliders (one of them a trigger) each frame. No forces, no gravity.
// Also WWW, which makes a real HTTP POST (or GET) in the background.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// isKinematic and useGravity change nothing in this stub, while Unity moves a non-kinematic
    /// Rigidbody under gravity and forces.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Size is scaled but never rotated, so a rotated box keeps its unrotated extents, unlike
        /// Unity, whose bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        private static List<Collider> Colliders()
        {
            return Engine.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, float.PositiveInfinity); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(origin, direction, maxDistance, -1); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                // Triggers are always skipped, unlike Unity, whose raycasts hit triggers by
                // default.
                if (c.isTrigger || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                Bounds b = c.bounds;
                float tmin = 0f, tmax = maxDistance;
                int axis = -1; float sign = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    float s = -1f;
                    if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                    if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                    if (t2 < tmax) tmax = t2;
                    miss = tmin > tmax;
                }
                if (miss || axis < 0) continue;
                Vector3 n = Vector3.zero; n[axis] = sign;
                hits.Add(new RaycastHit { point = origin + d * tmin, normal = n, distance = tmin, collider = c });
            }
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = RaycastAll(origin, direction, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
            return hit.collider != null;
        }

        /* the trigger events of one frame */
        internal static void Simulate()
        {
            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Events fire with no Rigidbody on either collider, whereas Unity sends
                    // trigger messages only when at least one of the pair has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now)
            {
                string message = _touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, b, message);
            }
            foreach ((Collider a, Collider b) in _touching)
                if (!now.Contains((a, b)) && a && b) Send(a, b, "OnTriggerExit");
            _touching = now;
        }

        private static void Send(Collider a, Collider b, string message)
        {
            if (a && a.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (b && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class WWW
    {
        private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task _task;
        public string url;
        public string text { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public bool isDone { get { return _task.IsCompleted; } }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            _task = Send(postData, headers);
        }

        private async Task Send(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    string type;
                    // Of the headers only Content-Type is used, and only for a POST, whereas
                    // Unity's WWW sends every header it is given.
                    if (headers != null && headers.TryGetValue("Content-Type", out type)) request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
                HttpResponseMessage response = await _client.SendAsync(request).ConfigureAwait(false);
                bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
                text = "";
            }
        }
    }
}

// Stand-in for Unity's UnityEngine.Object: names, Instantiate, deferred Destroy, and Unity's rule that a destroyed object equals null.
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal bool destroyed;

        /// <summary>
        /// Instantiate and Destroy both cast to GameObject, so any other Object throws here, while
        /// Unity also accepts components.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return ((GameObject)original).Clone(null);
        }

        public static void Destroy(Object obj)
        {
            Engine.ScheduleDestroy((GameObject)obj);
        }

        private static bool IsNull(Object obj)
        {
            return (object)obj == null || obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }

            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

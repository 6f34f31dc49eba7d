using System.Reflection;

namespace WelreTro.Utils
{
    /// <summary>
    /// Copies the values of public properties that two objects share by name.
    /// </summary>
    public static class ConvertHelper
    {
        public static T Convert<T>(object source) where T : new()
        {
            return Convert<T>(source, new T());
        }

        /// <summary>
        /// A property is copied when the source can read it, the target can write it and the
        /// target's type accepts the source's type. All other target properties keep their values.
        /// </summary>
        public static T Convert<T>(object source, T target)
        {
            foreach (PropertyInfo from in source.GetType().GetProperties())
            {
                PropertyInfo to = target.GetType().GetProperty(from.Name);
                if (to == null || !from.CanRead || !to.CanWrite ||
                    from.GetIndexParameters().Length != 0 || to.GetIndexParameters().Length != 0 ||
                    !to.PropertyType.IsAssignableFrom(from.PropertyType))
                {
                    continue;
                }

                to.SetValue(target, from.GetValue(source, null), null);
            }

            return target;
        }
    }
}

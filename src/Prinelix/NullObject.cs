using System;

namespace Prinelix
{
    /// <summary>
    /// Creates an object that can provide a single instance.
    /// </summary>
    /// <typeparam name="TNull"></typeparam>
    public class NullObject<TNull>
    {
        /// <summary>
        /// Gets the one and only instance of TNull.
        /// </summary>
        public static TNull Instance { get; } = Activator.CreateInstance<TNull>();

        public NullObject()
        {
        }
    }
}

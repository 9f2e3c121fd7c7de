using System.Collections;
using System.Collections.Generic;

namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// Enumerates the values of an <see cref="Enum{T}"/>'s members in declaration order.
    /// </summary>
    public class EnumEnumerator<T> : IEnumerator<T> where T : new()
    {
        private readonly IEnumerator<EnumMember<T>> members;

        public EnumEnumerator(Enum<T> value)
        {
            this.members = value.Members.GetEnumerator();
        }

        public T Current => this.members.Current.Value;

        object IEnumerator.Current => this.Current;

        public void Dispose()
        {
            this.members.Dispose();
        }

        public bool MoveNext()
        {
            return this.members.MoveNext();
        }

        public void Reset()
        {
            this.members.Reset();
        }
    }
}

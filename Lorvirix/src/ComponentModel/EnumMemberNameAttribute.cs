using System;


namespace Lorvirix.ComponentModel
{
    /// <summary>
    /// EnumBindingListで使うListBoxなどに表示する名称を指定する
    /// </summary>
    [System.AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumMemberNameAttribute : Attribute
    {
        /// <summary>
        /// Set only in the constructor; EnumMember trims it and treats blank as absent.
        /// </summary>
        private string name;

        public EnumMemberNameAttribute(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// ListBoxなどに表示する名称
        /// </summary>
        public string Name
        {
            get => this.name;
        }
    }
}

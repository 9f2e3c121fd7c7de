namespace Lorvirix.Collections.ObjectModel
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// A named value.
    /// </summary>
    public class NameValuePair
    {
        public NameValuePair(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    /// <summary>
    /// Named values in the order they were added; a name may occur more than once.
    /// </summary>
    public class NameValuePairCollection : Collection<NameValuePair>
    {
        public void Add(string name, object value)
        {
            this.Add(new NameValuePair(name, value));
        }
    }
}

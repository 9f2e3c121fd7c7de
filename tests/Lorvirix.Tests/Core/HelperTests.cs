using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Lorvirix.Text;
using Xunit;

namespace Lorvirix.Tests
{
    public class HelperTests
    {
        private class Node
        {
            public Node() { }

            public Node(string name, params Node[] children)
            {
                this.Name = name;
                this.Children = children;
            }

            public string Name { get; set; }

            public Node[] Children { get; set; }

            public Node Next { get; set; }

            private static int Twice(int value) => value * 2;

            public static int Counter { get; private set; }
        }

        private class Leaf : Node
        {
        }

        [Fact]
        public void EnumerableHelperChainsLazilyAndTraversesDepthFirst()
        {
            var tree = new Node("a", new Node("b", new Node("c")), new Node("d"));

            Assert.Equal(new[] { "a", "b", "c", "d" }, EnumerableHelper.Of(tree).Traverse(n => n.Children).Select(n => n.Name).ToArray());
            Assert.Equal(new[] { 2, 3 }, EnumerableHelper.Of(1, 2, 2, 3).Where(i => i > 1).Distinct().ToList());
            Assert.Equal(new[] { 1, 2 }, EnumerableHelper.Convert<int>(new object[] { "1", 2 }).ToArray());
            Assert.False(EnumerableHelper.Of<int>().Any());
            Assert.Equal(3, EnumerableHelper.Of(1, 3).FirstOrDefault(i => i > 2));
        }

        [Fact]
        public void ReflectionHelperBindsMethodsPropertiesAndAttributes()
        {
            Func<int, int> twice = ReflectionHelper.CreateMethodDelegate<Func<int, int>>(typeof(Node), "Twice");
            var counter = ReflectionHelper.CreatePropertyDelegates<int>(typeof(Node), "Counter");
            counter.SetValue(5);

            Assert.Equal(8, twice(4));
            Assert.Equal(5, Node.Counter);
            Assert.Equal("Lorvirix", typeof(Guard).Assembly.GetAttribute<AssemblyProductAttribute>().Product);
            Assert.True(PropertyInfoHelper.IsStatic(typeof(Node).GetProperty("Counter")));
            Assert.False(PropertyInfoHelper.IsStatic(typeof(Node).GetProperty("Name")));
        }

        [Fact]
        public void ObjectHelperClonesDeeplyAndKeepsSelfReferences()
        {
            var node = new Node { Name = "a", Next = new Node { Name = "b" } };
            node.Next.Next = node.Next;

            Node clone = ObjectHelper.Clone(node);

            Assert.Equal("b", clone.Next.Name);
            Assert.NotSame(node.Next, clone.Next);
            Assert.Same(clone.Next, clone.Next.Next);
            Assert.Equal("c", ObjectHelper.Clone(new Leaf { Name = "c" }).Name);
            Assert.Equal("1.5", ObjectHelper.ToStringOfInvariantCulture(1.5));
        }

        [Fact]
        public void TextHelpersParseConvertAndCompact()
        {
            var element = XElement.Parse("<a count=\"4\" page=\"OemUS\"> text </a>");

            Assert.Equal(4, element.AttributeValue<int>("count"));
            Assert.Equal(7, element.AttributeValue("missing", 7));
            Assert.Equal(Codepage.OemUS, element.AttributeValue<Codepage>("page"));
            Assert.Equal("text", element.Value<string>());
            Assert.True(EnumHelper.TryParse(typeof(Codepage), "oemus", out object page));
            Assert.Equal(437, (int)(Codepage)page);
            Assert.False(EnumHelper.TryParse(typeof(Codepage), "oemus", out page, false));
            Environment.SetEnvironmentVariable("ProgramFiles", @"C:\Program Files");
            Assert.Equal(@"%ProgramFiles%\App\a.txt", PathHelper.GetCompactPath(@"C:\Program Files\App\a.txt"));
            Assert.Equal(@"D:\Data\App\a.txt", PathHelper.GetCompactPath(@"D:\Data\App\a.txt"));
            Assert.Equal("/usr/a.txt", PathHelper.GetCompactPath("/usr/a.txt"));
            Assert.Equal("secret", SecureStringHelper.ToSystemString(StringHelper.ToSecureString("secret")));
            Assert.Null(StringHelper.TrimToNull("  "));
            Assert.True("ABC".EqualsIgnoreCase("abc"));
        }
    }
}

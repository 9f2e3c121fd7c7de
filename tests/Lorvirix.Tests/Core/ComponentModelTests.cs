using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lorvirix.ComponentModel;
using Lorvirix.IO;
using Xunit;

namespace Lorvirix.Tests
{
    public class ComponentModelTests
    {
        private class Person : ViewModel
        {
            private string name;

            public string Name
            {
                get => this.name;
                set
                {
                    this.RaisePropertyChanging(nameof(Name));
                    this.name = value;
                    this.RaisePropertyChanged(nameof(Name));

                    if (string.IsNullOrEmpty(value))
                        this.SetError(nameof(Name), "{0} is required.", nameof(Name));
                    else
                        this.ClearError(nameof(Name));
                }
            }
        }

        [Fact]
        public void AViewModelNotifiesChangesAndErrors()
        {
            var person = new Person();
            var changed = new List<string>();
            var changing = new List<string>();
            person.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            person.PropertyChanging += (s, e) => changing.Add(e.PropertyName);

            person.Name = "";

            Assert.Equal(new[] { "Name" }, changing);
            Assert.Equal(new[] { "Name", "HasErrors", "IsValid", "Item[]" }, changed);
            Assert.False(person.IsValid);
            Assert.Equal("Name is required.", ((IDataErrorInfo)person)["Name"]);

            person.Name = "Ada";

            Assert.True(person.IsValid);
            Assert.Null(((IDataErrorInfo)person).Error);
        }

        [Fact]
        public void KeyedListsFindItemsByKeyAndReportChanges()
        {
            var paths = new PathInfoCollection();
            var changes = new List<ListChangedType>();
            paths.ListChanged += (s, e) => changes.Add(e.ListChangedType);

            paths.Add(new PathInfo("/tmp/a"));
            paths.Add(new PathInfo("/tmp/b"));
            paths.Remove("/tmp/a");
            paths.Clear();

            Assert.Equal(new[] { ListChangedType.ItemAdded, ListChangedType.ItemAdded, ListChangedType.ItemDeleted, ListChangedType.Reset }, changes.ToArray());

            var members = new Enum<ListSortDirection>();
            Assert.Equal("Descending", members.Members[ListSortDirection.Descending].Name);
            Assert.Equal(new[] { ListSortDirection.Ascending, ListSortDirection.Descending }, members.ToArray());
        }
    }
}

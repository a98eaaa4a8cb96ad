/*
 * Checks the progress window's markup, the installer strings and the program's compiled resources
 * against the code that uses them. Markup is read as XML, and BindingPath turns each binding into
 * a property name on ProgressViewModel. That name is then read by reflection or compared with
 * PropertyChanged names. The installer test scans MainWindow.xaml.cs as text for the keys it
 * reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Xml.Linq;
using Torritix.DordeTor.Client.RenvoVex.ViewModel;
using Torritix.DordeTor.Client.Utilities;
using Xunit;
using static Torritix.DordeTor.Client.Tests.ProgramState;

namespace Torritix.DordeTor.Client.Tests
{
    /// <summary>
    /// WPF does not run here: the window's markup is read as XML and its bindings are followed
    /// into the view model that the window uses as its data context.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Namespace of the x: prefix, needed to match x:Name attributes, which a plain
        /// Attribute("Name") lookup would not find.
        /// </summary>
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Loaded once for the class from the copy under source in the output folder; if the file
        /// is missing, the type initializer fails and so does every test here.
        /// </summary>
        private static readonly XDocument ProgressWindow = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "source", "ProgressWindow.xaml"));

        [Fact]
        public void EachButtonRaisesItsClickType()
        {
            // Every button the markup must hold, mapped to the click type its command must raise;
            // each entry is removed once its button is found, so a leftover means a missing
            // button, while an unlisted button fails on the dictionary lookup.
            var expected = new Dictionary<string, ProgressViewModel.ButtonClickType>
            {
                ["btnMinimize"] = ProgressViewModel.ButtonClickType.Minimize,
                ["btnClose"] = ProgressViewModel.ButtonClickType.Close,
                ["btnCancel"] = ProgressViewModel.ButtonClickType.Cancel,
                ["btnCancelProxy"] = ProgressViewModel.ButtonClickType.Cancel,
                ["btnNext"] = ProgressViewModel.ButtonClickType.Retry,
                ["btnOk"] = ProgressViewModel.ButtonClickType.Ok,
                ["btnCancelError"] = ProgressViewModel.ButtonClickType.Cancel,
                ["btnProxy"] = ProgressViewModel.ButtonClickType.Proxy,
                ["btnRetry"] = ProgressViewModel.ButtonClickType.Retry,
                ["btnRestart"] = ProgressViewModel.ButtonClickType.Restart
            };
            var viewModel = new ProgressViewModel(null);
            var clicks = new List<ProgressViewModel.ButtonClickType>();
            bool proxyEntered = false;
            ProgressViewModel.ProgressWindowClickHandler onClick = clicks.Add;
            // The event is static, so the handler is removed in finally to stop it collecting
            // clicks from other tests.
            ProgressViewModel.ProgressWindowClick += onClick;
            try
            {
                foreach (XElement button in ProgressWindow.Descendants().Where(element => element.Name.LocalName == "Button"))
                {
                    string name = (string)button.Attribute(Xaml + "Name");
                    // The Command binding path must name a view model property; if GetProperty
                    // finds none, it returns null and GetValue throws.
                    var command = (ICommand)typeof(ProgressViewModel).GetProperty(BindingPath(button, "Command")).GetValue(viewModel);
                    clicks.Clear();

                    command.Execute((string)button.Attribute("CommandParameter"));

                    Assert.Equal(expected[name], Assert.Single(clicks));
                    // proxyEntered accumulates, so IsProxyEntered must be false for buttons before
                    // btnNext in document order and true for it and every later one.
                    Assert.Equal(proxyEntered |= name == "btnNext", viewModel.IsProxyEntered);
                    expected.Remove(name);
                }
            }
            finally
            {
                ProgressViewModel.ProgressWindowClick -= onClick;
            }

            Assert.Empty(expected);
        }

        [Fact]
        public void HeaderAndErrorCodeAreShownAndNotified()
        {
            // Single fails if the name is absent or appears twice.
            XElement TextBlock(string name) => ProgressWindow.Descendants().Single(element => (string)element.Attribute(Xaml + "Name") == name);
            var viewModel = new ProgressViewModel(null);
            var changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            viewModel.ProgressHeader = "header";
            viewModel.ErrorCode = "9505";

            // Each setter must raise one notification named after its property, in the order the
            // properties were set.
            Assert.Equal(new[] { "ProgressHeader", "ErrorCode" }, changed);
            Assert.Equal(new[] { "ProgressHeader", "ErrorCode" }, new[] { BindingPath(TextBlock("lblStatus"), "Text"), BindingPath(TextBlock("txtbLinkErrorCode"), "Text") });
            Assert.False(viewModel.IsProxyEntered);
        }

        [Fact]
        public void InstallerJsonHoldsEveryKeyTheWindowReads()
        {
            string window = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "source", "MainWindow.xaml.cs"));
            // Keys come from literal GetLocalValue("...") calls in the window's source,
            // deduplicated, so a key read twice counts once toward the nine.
            string[] keys = Regex.Matches(window, "GetLocalValue\\(\"(\\w+)\"\\)").Cast<Match>().Select(match => match.Groups[1].Value).Distinct().ToArray();

            // A language without its own file gets en-US, as the window does.
            IJsonResourceManager resources = JsonResourseManagerHelper.GetJsonResourseManager("xx-XX", "Installer.json");

            Assert.Equal(9, keys.Length);
            Assert.All(keys, key => Assert.NotEmpty(resources.GetLocalValue(key)));
            // The message must place its format argument between spaces, so with 548 the text
            // contains " 548 ".
            Assert.Contains(" 548 ", string.Format(resources.GetLocalValue("InstallerSpaceMessage"), 548));
        }

        [Fact]
        public void ProgramHoldsItsStylesAndIcon()
        {
            Assembly program = typeof(ProgressViewModel).Assembly;
            using (var reader = new ResourceReader(program.GetManifestResourceStream("RenvoVex.g.resources")))
            {
                // Entry names are matched as they appear in the stream: lower case, with compiled
                // XAML stored as .baml.
                string[] names = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToArray();

                Assert.Contains("styles/cyberelstyles.baml", names);
                Assert.Contains("styles/torritixstyles.baml", names);
                Assert.Contains("resource/torritix_dordetoragent.ico", names);
            }
        }

        private static string BindingPath(XElement element, string attribute)
        {
            // Only the bare {Binding Name} form matches; a missing attribute becomes an empty
            // string, so the assertion names the element instead of throwing.
            Match binding = Regex.Match((string)element.Attribute(attribute) ?? string.Empty, "^\\{Binding (\\w+)\\}$");
            Assert.True(binding.Success, $"{element.Attribute(Xaml + "Name")} binds no {attribute}");
            return binding.Groups[1].Value;
        }
    }
}

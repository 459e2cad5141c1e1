/*
 * Checks the touch UI's markup with regular expressions and LINQ to XML instead of loading it. The
 * test first walks up from the test output directory to the source tree. It then cross-checks the
 * view-model sources against Resources.xaml, scans every XAML file for MenuGrid content, and
 * compares the fit-type converter's keys with the TargetFitType enum.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Alrinor.Scanning.Data;
using Xunit;

namespace Alrinor.Tests
{
    /// <summary>
    /// The touch UI's screens, read from their markup (WPF does not run here): every view model that 024 creates has a
    /// DataTemplate in 025's Resources.xaml (for it or a base class), no menu puts its tiles straight into MenuGrid (whose
    /// StaticMenuItems collection starts null), and NewOrEditTargetCtrl finds a text for every fit type.
    /// </summary>
    public class ScreenMarkupTests
    {
        [Fact]
        public void EveryViewModelHasAScreenAndTheMarkupLoads()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up through parent directories until one contains src/Alrinor.Scanning.View, so
            // the test has to run from a build output inside the source tree.
            while (!Directory.Exists(Path.Combine(root.FullName, "src", "Alrinor.Scanning.View")))
            {
                root = root.Parent;
            }
            string views = Path.Combine(root.FullName, "src", "Alrinor.Scanning.View");
            string resources = Path.Combine(views, "Resources.xaml");

            // Collects the type names, without their namespace prefix, that the DataTemplates in
            // Resources.xaml are keyed on.
            var mapped = new HashSet<string>(Regex.Matches(File.ReadAllText(resources), @"DataType=""\{x:Type \w+:(\w+)\}""")
                .Cast<Match>().Select(m => m.Groups[1].Value));
            var baseOf = new Dictionary<string, string>();
            var created = new HashSet<string>();
            foreach (string file in Directory.GetFiles(Path.Combine(root.FullName, "src", "Alrinor.Scanning.View.Model"), "*.cs", SearchOption.AllDirectories))
            {
                string code = File.ReadAllText(file);
                // Records each public class's first base type. Generic arguments are skipped, so
                // class FooVM<T> : BaseVM is stored as FooVM mapped to BaseVM.
                foreach (Match m in Regex.Matches(code, @"public (?:\w+ )*class (\w+)(?:<[^>]*>)?\s*:\s*(\w+)"))
                {
                    baseOf[m.Groups[1].Value] = m.Groups[2].Value;
                }
                foreach (Match m in Regex.Matches(code, @"new (\w+(?:VM|ViewModel))\("))
                {
                    created.Add(m.Groups[1].Value);
                }
            }
            Func<string, bool> hasScreen = null;
            // A type has a screen if it or any ancestor in baseOf is mapped; the chain ends at
            // null once a base is not a class from the model sources.
            hasScreen = t => t != null && (mapped.Contains(t) || hasScreen(baseOf.TryGetValue(t, out string b) ? b : null));
            // Only created types declared in the model sources are checked, so types from
            // elsewhere that are built with new are ignored.
            Assert.Empty(created.Where(t => baseOf.ContainsKey(t) && !hasScreen(t)));

            foreach (string xaml in Directory.GetFiles(views, "*.xaml", SearchOption.AllDirectories))
            {
                foreach (XElement grid in XDocument.Load(xaml).Descendants().Where(e => e.Name.LocalName == "MenuGrid"))
                {
                    // Every child of a MenuGrid must be a property element named
                    // MenuGrid.Something, so no tile is placed straight into the grid's content.
                    Assert.All(grid.Elements(), e => Assert.StartsWith("MenuGrid.", e.Name.LocalName));
                }
            }

            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            // The converter is found by its x:Key, while its entries carry a plain Key attribute.
            // The enum names must be a subset of those keys, so extra keys are allowed.
            var fitTexts = XDocument.Load(resources).Descendants().Single(e => (string)e.Attribute(x + "Key") == "TargetFitTypeTextConverter")
                .Elements().Select(e => (string)e.Attribute("Key"));
            Assert.Subset(new HashSet<string>(fitTexts), new HashSet<string>(Enum.GetNames(typeof(TargetFitType))));
        }
    }
}

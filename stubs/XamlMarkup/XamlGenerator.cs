// Stand-in for the phone toolchain's XAML markup compiler: for each .xaml with x:Class it writes the
// partial class that the toolchain's .g.cs holds, a field per x:Name element and InitializeComponent().
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;

namespace XamlMarkup
{
    [Generator]
    public class XamlGenerator : IIncrementalGenerator
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        // The namespaces of the default xmlns, in the order that Application.LoadComponent tries them.
        static readonly string[] Defaults = { "System.Windows.Controls", "System.Windows", "System.Windows.Media" };

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var views = context.AdditionalTextsProvider.Where(f => f.Path.EndsWith(".xaml")).Combine(context.CompilationProvider);
            context.RegisterSourceOutput(views, (output, view) =>
            {
                var root = XElement.Parse(view.Left.GetText().ToString());
                string cls = (string)root.Attribute(X + "Class");
                if (cls == null)
                    return;
                var compilation = view.Right;
                int dot = cls.LastIndexOf('.');
                var fields = new StringBuilder();
                var finds = new StringBuilder();
                foreach (var e in root.Descendants().Where(d => d.Attribute(X + "Name") != null))
                {
                    string name = (string)e.Attribute(X + "Name");
                    string ns = e.Name.NamespaceName;
                    var spaces = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring(14).Split(';')[0] } : Defaults;
                    string type = spaces.Select(s => compilation.GetTypeByMetadataName(s + "." + e.Name.LocalName)).First(t => t != null).ToDisplayString();
                    fields.AppendLine($"        internal global::{type} {name};");
                    finds.AppendLine($"            this.{name} = (global::{type})this.FindName(\"{name}\");");
                }
                string file = Path.GetFileName(view.Left.Path);
                // This InitializeComponent lacks the toolchain's _contentLoaded guard, so a second
                // call loads the view again and adding its names twice throws.
                output.AddSource(file + ".g.cs", $@"namespace {cls.Substring(0, dot)}
{{
    partial class {cls.Substring(dot + 1)}
    {{
{fields}
        public void InitializeComponent()
        {{
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri(""/{compilation.AssemblyName};component/{file}"", global::System.UriKind.Relative));
{finds}        }}
    }}
}}
");
            });
        }
    }
}

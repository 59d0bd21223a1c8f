// Stand-in for the Windows Phone platform's XAML reader: builds a view's tree at run time, as
// Application.LoadComponent and DataTemplate need it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace WindowsPhone
{
    static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        // The namespaces of the default xmlns, tried in this order.
        static readonly string[] Defaults = { "System.Windows.Controls", "System.Windows", "System.Windows.Media" };

        /// <summary>The type an element names, in the stand-in or in the page's own assembly.</summary>
        static Type Find(XName name, object page)
        {
            string ns = name.NamespaceName;
            var spaces = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring(14).Split(';')[0] } : Defaults;
            return spaces.SelectMany(s => new[] { typeof(Xaml).Assembly, page.GetType().Assembly }.Select(a => a.GetType(s + "." + name.LocalName))).First(t => t != null);
        }

        /// <summary>
        /// Builds an element; a DataTemplate keeps its content to build per item. Events go to the
        /// page's methods, x:Name into names, "{Binding P}" reads P of data.
        /// </summary>
        internal static object Build(XElement element, object page, Dictionary<string, object> names, object data)
        {
            var type = Find(element.Name, page);
            if (type == typeof(DataTemplate))
                return new DataTemplate { Root = element.Elements().First(), Page = page };
            var obj = Activator.CreateInstance(type);
            Fill(obj, element, page, names, data);
            return obj;
        }

        internal static void Fill(object obj, XElement element, object page, Dictionary<string, object> names, object data)
        {
            var type = obj.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                if (attribute.Name == X + "Name")
                {
                    type.GetProperty("Name")?.SetValue(obj, value);
                    names?.Add(value, obj);
                }
                else if (type.GetEvent(name) is EventInfo e)
                    e.AddEventHandler(obj, Delegate.CreateDelegate(e.EventHandlerType, page, value));
                else
                {
                    var property = type.GetProperty(name);
                    property.SetValue(obj, value.StartsWith("{Binding ") ? data.GetType().GetProperty(value.Substring(9).TrimEnd('}').Trim()).GetValue(data)
                        : property.PropertyType.IsAssignableFrom(typeof(string)) ? value
                        : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
                }
            }
            foreach (var child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    var content = Build(child, page, names, data);
                    if (obj is Panel panel)
                        panel.Children.Add((UIElement)content);
                    else
                        ((ContentControl)obj).Content = content;
                    continue;
                }
                // Owner.Property: attached where Owner has SetProperty, else the property, or an add to its collection.
                string property = child.Name.LocalName.Substring(dot + 1);
                var setter = Find(child.Name.Namespace + child.Name.LocalName.Substring(0, dot), page).GetMethod("Set" + property, BindingFlags.Public | BindingFlags.Static);
                var own = type.GetProperty(property);
                foreach (var value in child.Elements().Select(v => Build(v, page, names, data)))
                {
                    if (setter != null)
                        setter.Invoke(null, new[] { obj, value });
                    else if (own.GetValue(obj) is IList list)
                        list.Add(value);
                    else
                        own.SetValue(obj, value);
                }
            }
        }
    }
}

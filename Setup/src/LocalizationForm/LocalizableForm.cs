using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Resources.Extensions;
using System.Windows.Forms;

namespace Setup.LocalizationForm
{
	/// <summary>
	/// Reads a language's strings and form texts from
	/// &lt;resourcePath&gt;\&lt;language&gt;\&lt;baseName&gt;.resources.dll, trying the culture, then
	/// its parents (en-US, then en); what no language holds comes from the neutral resources built
	/// into setup.
	/// </summary>
	public class LocalizableForm
	{
		private readonly string _baseName;
		private readonly string _resourcePath;
		private readonly Dictionary<string, ResourceSet> _sets = new Dictionary<string, ResourceSet>();

		public LocalizableForm(string baseName, string resourcePath)
		{
			_baseName = baseName;
			_resourcePath = resourcePath;
		}

		/// <summary>
		/// Null when no resources hold the name.
		/// </summary>
		public string getStrResource(string name, CultureInfo culture)
		{
			foreach (var set in resourceSets(_baseName + ".Properties.Resources", culture))
			{
				var value = set.GetString(name);
				if (value != null)
					return value;
			}
			return Properties.Resources.ResourceManager.GetString(name, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// InitializeComponent has set the neutral texts; each "Field.Property" string of the
		/// language replaces that property of the form's field ("$this" is the form).
		/// </summary>
		public void LocalizeForm(Form form, CultureInfo culture)
		{
			var sets = resourceSets(form.GetType().FullName, culture);
			sets.Reverse();
			foreach (var set in sets)
			{
				foreach (DictionaryEntry entry in set)
				{
					var key = (string)entry.Key;
					int dot = key.LastIndexOf('.');
					if (dot < 0 || !(entry.Value is string))
						continue;
					string name = key.Substring(0, dot);
					var field = form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					object target = name == "$this" ? form : field == null ? null : field.GetValue(form);
					var property = target == null ? null : target.GetType().GetProperty(key.Substring(dot + 1), typeof(string));
					if (property != null && property.CanWrite)
						property.SetValue(target, entry.Value, null);
				}
			}
		}

		/// <summary>
		/// The resource sets of that name for the culture and its parents, most specific first.
		/// </summary>
		private List<ResourceSet> resourceSets(string resourceName, CultureInfo culture)
		{
			var result = new List<ResourceSet>();
			for (var c = culture; c != null && c.Name != ""; c = c.Parent)
			{
				string key = c.Name + "/" + resourceName;
				ResourceSet set;
				if (!_sets.TryGetValue(key, out set))
				{
					string file = Path.Combine(Path.Combine(_resourcePath, c.Name), _baseName + ".resources.dll");
					var stream = File.Exists(file) ? Assembly.LoadFrom(file).GetManifestResourceStream(resourceName + "." + c.Name + ".resources") : null;
					_sets[key] = set = stream == null ? null : new ResourceSet(new DeserializingResourceReader(stream));
				}
				if (set != null)
					result.Add(set);
			}
			return result;
		}
	}
}

using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class StringResources
{
	private static ResourceManager resourceManager;

	private static CultureInfo resourceCulture;

	internal StringResources()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		if (ReferenceEquals(resourceManager, null))
		{
			ResourceManager manager = new ResourceManager(StringTable.lc(471798525), typeof(StringResources).Assembly);
			resourceManager = manager;
		}
		return resourceManager;
	}

	internal static CultureInfo GetCulture()
	{
		return resourceCulture;
	}

	internal static void SetCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}

	internal static string GetLocalizedString()
	{
		return GetResourceManager().GetString(StringTable.lc(471804753), resourceCulture);
	}
}

using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;

namespace QueueManager.Properties;

[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.7.0.0")]
internal sealed class Settings : ApplicationSettingsBase
{
  private static Settings defaultInstance = (Settings)Synchronized(new Settings());

  public Settings()
  {
  }

  public static Settings Default
  {
    get { return defaultInstance; }
  }

  [ApplicationScopedSetting]
  [DebuggerNonUserCode]
  [DefaultSettingValue("en")]
  public string Culture
  {
    get { return (string)this["Culture"]; }
  }

  [ApplicationScopedSetting]
  [DebuggerNonUserCode]
  [DefaultSettingValue("Velvodex")]
  public string OEMName
  {
    get { return (string)this["OEMName"]; }
  }

  [ApplicationScopedSetting]
  [DebuggerNonUserCode]
  [DefaultSettingValue("QueueManager")]
  public string ProductName
  {
    get { return (string)this["ProductName"]; }
  }
}

using Xunit;
public class Probe { [Fact] public void Runs() { Assert.NotNull(new IpPbxConfigurationEngine.ConfigurationEngine()); } }

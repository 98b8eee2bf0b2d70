using System.IO;
using Ixtador.Framework.Security;
using Xunit;

namespace Ixtador.Framework.Tests
{
  public class LicenseTests
  {
    [Fact]
    public void AddLicenseKeyAddsARefusedKeyOnce()
    {
      DataSetAuthorizationInfo dataSet = new DataSetAuthorizationInfo();
      IxtadorLicense license = new IxtadorLicense(null, dataSet, LicenseCategory.AllowAll);

      license.AddLicenseKey("K1", "first", "f1");
      license.AddLicenseKey("K1", "second", "f2");

      Assert.Single(dataSet.AuthorizationInfo.Rows);
      DataSetAuthorizationInfo.AuthorizationInfoRow row = dataSet.AuthorizationInfo.FindByAuthorizationKey("K1");
      Assert.Equal("first", row.Description);
      Assert.Equal("f1", row.Filter);
      Assert.False(row.AllowAccess || row.AllowInsert || row.AllowUpdate);
      Assert.True(license.LicenseKeyExist("K1"));
      Assert.False(license.LicenseKeyExist("K2"));
    }

    [Theory]
    [InlineData(LicenseCategory.AllowAll)]
    [InlineData(LicenseCategory.AllowInsert)]
    [InlineData(LicenseCategory.AllowUpdate)]
    public void LicenseGrantedRefusesNewAndUnknownKeys(LicenseCategory category)
    {
      IxtadorLicense license = new IxtadorLicense(null, new DataSetAuthorizationInfo(), category);

      license.AddLicenseKey("K1", "key", "");

      Assert.False(license.LicenseGranted("K1"));
      Assert.False(license.LicenseGranted("K2"));
    }

    [Fact]
    public void SerializeAuthorizationKeysSavesTheKeysAndDisposeReleasesTheDataSet()
    {
      string path = Path.GetTempFileName();

      try
      {
        DataSetAuthorizationInfo dataSet = new DataSetAuthorizationInfo();
        bool disposed = false;
        dataSet.Disposed += (sender, e) => disposed = true;
        IxtadorLicense license = new IxtadorLicense(new IxtadorLicenseProvider(path), dataSet, LicenseCategory.AllowAll);
        license.AddLicenseKey("K1", "first", "f1");
        license.AddLicenseKey("K2", "second", "f2");

        license.SerializeAuthorizationKeys();

        DataSetAuthorizationInfo loaded = new DataSetAuthorizationInfo();
        loaded.ReadXml(path);
        IxtadorLicense reloaded = new IxtadorLicense(null, loaded, LicenseCategory.AllowAll);
        Assert.Equal(2, loaded.AuthorizationInfo.Rows.Count);
        Assert.True(reloaded.LicenseKeyExist("K1"));
        Assert.True(reloaded.LicenseKeyExist("K2"));
        Assert.Equal("second", loaded.AuthorizationInfo.FindByAuthorizationKey("K2").Description);
        Assert.False(reloaded.LicenseGranted("K1"));
        reloaded.Dispose();

        license.Dispose();

        Assert.True(disposed);
        Assert.False(license.LicenseKeyExist("K1"));
      }
      finally
      {
        File.Delete(path);
      }
    }
  }
}

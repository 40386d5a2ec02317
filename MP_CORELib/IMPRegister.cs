namespace MP_CORELib
{
  using System.Collections;

  /// <summary>
  ///    The engine's registration module: license state, the licensed user count and the list of
  ///    users allowed to print.
  /// </summary>
  public interface IMP_Register
  {
    /// <summary>
    /// A RegisterStatus value; zero or less means the module failed.
    /// </summary>
    int Valid { get; }
    /// <summary>
    /// How many users may print, or RegLicense.REG_LICENSE_UNLIMITED.
    /// </summary>
    int UserLicenses { get; }
    IMP_BSTR_Collection Users { get; set; }
    void SetLicense(string first, string last, string code);
  }

  /// <summary>
  ///    A collection of strings, enumerated as strings.
  /// </summary>
  public interface IMP_BSTR_Collection : IEnumerable
  {
  }

  public enum RegisterStatus
  {
    REG_REGISTERED = 1,
    REG_TRIAL = 2,
    REG_TRIALEXPIRED = 3,
  }

  public enum RegLicense
  {
    /// <summary>
    /// Larger than any list of users can grow.
    /// </summary>
    REG_LICENSE_UNLIMITED = int.MaxValue,
  }
}

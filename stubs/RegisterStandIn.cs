// Stand-in for the publisher's registration module, a licence server that can't be had here. It
// never registers: SetLicense refuses every code, and Valid answers the unpaid trial state unless a
// test's own call sets Status. The users' list is kept for real, a name a line, in UsersFile.
namespace MP_CORELib
{
  using System;
  using System.IO;
  using MP_BSTR_CLib;

  public class MP_RegisterClass : IMP_Register
  {
    public static int Status = (int)RegisterStatus.REG_TRIAL;
    public static int Licenses = 3;
    public static string UsersFile = Path.Combine(
      Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MP_CORELib", "users.txt");

    public int Valid
    {
      get { return Status; }
    }

    public int UserLicenses
    {
      get { return Licenses; }
    }

    public IMP_BSTR_Collection Users
    {
      get
      {
        MP_BSTR_CollectionClass col = new MP_BSTR_CollectionClass();
        if (File.Exists(UsersFile))
        {
          foreach (string s in File.ReadAllLines(UsersFile))
            col.Add(s);
        }
        return col;
      }
      set
      {
        Directory.CreateDirectory(Path.GetDirectoryName(UsersFile));
        using (StreamWriter writer = new StreamWriter(UsersFile))
        {
          foreach (string s in value)
            writer.WriteLine(s);
        }
      }
    }

    public void SetLicense(string first, string last, string code)
    {
    }
  }
}

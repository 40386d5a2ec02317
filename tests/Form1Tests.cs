/*
 * Drives Form1 through its controls, found by name, against the registration module's static
 * settings. The constructor resets those settings before each test, because they are static and
 * shared by every form. Dispose closes the forms that were opened and deletes the temporary users
 * folder. Tests set the status, license count or saved users before opening a form, so the form
 * shows that state when it loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalleNor;
using MP_CORELib;
using Xunit;

public class Form1Tests : IDisposable
{
  private readonly List<Form> forms = new List<Form>();

  public Form1Tests()
  {
    // A new Guid for each test keeps one test's saved users out of another test's form.
    MP_RegisterClass.UsersFile = Path.Combine(Path.GetTempPath(), "callenor-test-" + Guid.NewGuid(), "users.txt");
    MP_RegisterClass.Status = (int)RegisterStatus.REG_TRIAL;
    MP_RegisterClass.Licenses = 3;
  }

  public void Dispose()
  {
    foreach (Form form in forms)
      form.Close();
    // Directory.Delete throws on a missing folder, and the folder only exists once users were
    // saved.
    if (File.Exists(MP_RegisterClass.UsersFile))
      Directory.Delete(Path.GetDirectoryName(MP_RegisterClass.UsersFile), true);
  }

  /// <summary>
  /// Shows the window as the program does, which runs Form1_Load.
  /// </summary>
  private Form Open()
  {
    Form form = new Form1();
    forms.Add(form);
    form.Show();
    // Lets queued window messages run before the test inspects the form.
    Application.DoEvents();
    return form;
  }

  private static string[] Names(Form form)
  {
    return ((ListBox)form.Controls["Users"]).Items.Cast<string>().ToArray();
  }

  private static void Include(Form form, string name)
  {
    form.Controls["User"].Text = name;
    ((Button)form.Controls["UserInclude"]).PerformClick();
  }

  [Fact]
  public void OpeningShowsTheModulesStateAndTheSavedUsers()
  {
    Directory.CreateDirectory(Path.GetDirectoryName(MP_RegisterClass.UsersFile));
    File.WriteAllLines(MP_RegisterClass.UsersFile, new[] { "alice", "bob" });
    MP_RegisterClass.Licenses = 2;
    Form form = Open();
    Assert.Equal("Publisher trial period is not expired", form.Controls["l_result"].Text);
    Assert.True(form.Controls["b_reg"].Enabled);
    Assert.Equal("Users allowed to print: 2", form.Controls["m_numusers"].Text);
    Assert.Equal(new[] { "alice", "bob" }, Names(form));
    // Two saved users with two licenses fill the list, so the include button starts disabled.
    Assert.False(form.Controls["UserInclude"].Enabled);
  }

  [Fact]
  public void RegisteringIsRefusedByTheModule()
  {
    Form form = Open();
    form.Controls["t_first"].Text = "Ann";
    form.Controls["t_last"].Text = "Lee";
    form.Controls["t_reg"].Text = "1234-5678";
    ((Button)form.Controls["b_reg"]).PerformClick();
    Assert.Equal("Registration Failed - try again", form.Controls["l_result"].Text);
    Assert.True(form.Controls["b_reg"].Enabled);
  }

  [Fact]
  public void UsersAreAddedDeletedAndSaved()
  {
    Form form = Open();
    Include(form, "alice");
    // The empty name and the second alice must both be refused, which leaves only alice and bob.
    Include(form, "");
    Include(form, "alice");
    Include(form, "bob");
    Assert.Equal(new[] { "alice", "bob" }, Names(form));
    Assert.True(form.Controls["UserInclude"].Enabled);
    Include(form, "carol");
    // Carol is the third user and reaches the default three licenses, so adding is disabled.
    Assert.False(form.Controls["UserInclude"].Enabled);

    ((ListBox)form.Controls["Users"]).SelectedIndex = 1;
    ((Button)form.Controls["UsersDel"]).PerformClick();
    Assert.Equal(new[] { "alice", "carol" }, Names(form));
    // Deleting bob frees a license, so adding is allowed again.
    Assert.True(form.Controls["UserInclude"].Enabled);

    ((Button)form.Controls["UsersUpdate"]).PerformClick();
    // A newly opened form reads the saved file, so this passes only if the update button wrote the
    // list.
    Assert.Equal(new[] { "alice", "carol" }, Names(Open()));
  }

  [Theory]
  [InlineData((int)RegisterStatus.REG_REGISTERED, "Publisher is already registered", false)]
  [InlineData((int)RegisterStatus.REG_TRIALEXPIRED, "Publisher trial period is expired", true)]
  [InlineData(0, "Error occured in registration module - Please Reinstall", false)]
  [InlineData(99, "Error occured in registration module - Please Reinstall", false)]
  public void OpeningShowsEachStateOfTheModule(int status, string result, bool registerEnabled)
  {
    MP_RegisterClass.Status = status;
    Form form = Open();
    Assert.Equal(result, form.Controls["l_result"].Text);
    Assert.Equal(registerEnabled, form.Controls["b_reg"].Enabled);
  }

  [Fact]
  public void OpeningWithUnlimitedLicensesLetsUsersBeAdded()
  {
    MP_RegisterClass.Licenses = (int)RegLicense.REG_LICENSE_UNLIMITED;
    Form form = Open();
    Assert.Equal("Users allowed to print: Unlimited", form.Controls["m_numusers"].Text);
    Include(form, "alice");
    // int.MaxValue counts as unlimited, so adding one user leaves adding enabled.
    Assert.True(form.Controls["UserInclude"].Enabled);
  }
}

// Stand-in for the MP_BSTR_CLib COM server, which can't be had here: a plain managed string
// collection. In COM both interop assemblies import one interface, so the class implements both.
namespace MP_BSTR_CLib
{
  using System.Collections;
  using System.Collections.Generic;

  public interface IMP_BSTR_Collection
  {
    void Add(string s);
  }

  public class MP_BSTR_CollectionClass : IMP_BSTR_Collection, MP_CORELib.IMP_BSTR_Collection
  {
    private readonly List<string> m_Strings = new List<string>();

    public void Add(string s)
    {
      m_Strings.Add(s);
    }

    public IEnumerator GetEnumerator()
    {
      return m_Strings.GetEnumerator();
    }
  }
}

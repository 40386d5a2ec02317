// Stand-in for the print engine's COM object, which can't be had here (there is no COM): a plain
// managed connection point container with one connection point, for _IMPEvents.
namespace MP_CORELib
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  using System.Runtime.InteropServices.ComTypes;

  public class EngineStandIn : IConnectionPointContainer
  {
    private readonly EventsConnectionPoint m_ConnectionPoint = new EventsConnectionPoint();

    public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Hands the connection point out as a COM object, so that the caller holds a real RCW, as
    /// with the engine itself.
    /// </summary>
    public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
    {
      if (riid != typeof(_IMPEvents).GUID)
        throw new COMException("No connection point for " + riid, unchecked((int)0x80040200));
      IntPtr unknown = Marshal.GetIUnknownForObject(m_ConnectionPoint);
      try
      {
        ppCP = (IConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, typeof(ConnectionPointObject));
      }
      finally
      {
        Marshal.Release(unknown);
      }
    }

    /// <summary>
    /// Makes the engine raise one event on every advised sink.
    /// </summary>
    public void Fire(Action<_IMPEvents> raise)
    {
      foreach (_IMPEvents sink in m_ConnectionPoint.Sinks())
        raise(sink);
    }

    [ComImport, Guid("6A1D3F52-0B7E-4C1A-9F3D-2E8B5C7A4D10")]
    private class ConnectionPointObject
    {
    }

    private class EventsConnectionPoint : IConnectionPoint
    {
      private readonly Dictionary<int, object> m_Sinks = new Dictionary<int, object>();
      private int m_LastCookie = 0;

      public List<object> Sinks()
      {
        lock (m_Sinks)
          return new List<object>(m_Sinks.Values);
      }

      public void Advise(object pUnkSink, out int pdwCookie)
      {
        lock (m_Sinks)
        {
          pdwCookie = ++m_LastCookie;
          m_Sinks.Add(pdwCookie, pUnkSink);
        }
      }

      public void Unadvise(int dwCookie)
      {
        lock (m_Sinks)
          m_Sinks.Remove(dwCookie);
      }

      public void GetConnectionInterface(out Guid pIID)
      {
        throw new NotImplementedException();
      }

      public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
      {
        throw new NotImplementedException();
      }

      public void EnumConnections(out IEnumConnections ppEnum)
      {
        throw new NotImplementedException();
      }
    }
  }
}

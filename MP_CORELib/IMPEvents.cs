/*
 * Defines the engine's outgoing event interface for COM and the managed events that subscribers
 * use. The engine calls _IMPEvents methods by DispId on each advised sink. Each event of
 * _IMPEvents_Event has the delegate type that matches one of those methods.
 * _IMPEvents_EventProvider implements those events by forwarding every add and remove to its own
 * add_ and remove_ methods. Finalize tears the connection down: it unadvises every listed sink
 * helper and releases the connection point.
 */
namespace MP_CORELib
{
  using System.Runtime.InteropServices;

  /// <summary>
  ///    Outgoing event interface of the engine, implemented by _IMPEvents_SinkHelper.
  /// </summary>
  [ComImport, Guid("BCDAF6C5-8CA2-4EEA-A299-45F0FE0365F5"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
  public interface _IMPEvents
  {
    /// <summary>
    /// The interface is IDispatch-based, so the engine calls each method by its DispId. Each number
    /// must stay with its method, because moving one would send an event to the wrong handler or to
    /// none.
    /// </summary>
    [DispId(1)]
    void OnStartJob();
    [DispId(2)]
    void OnError(int a, string b);
    [DispId(3)]
    void OnPagePrinted(int a);
    [DispId(4)]
    void OnAllPagesPrinted();
    [DispId(5)]
    void OnProgress(string a, int b);
    [DispId(6)]
    void OnPageReady(int a, string b);
    [DispId(7)]
    void OnCancelJob();
    [DispId(8)]
    void OnUnload();
    [DispId(9)]
    void OnRewindJob();
    [DispId(10)]
    void OnSetDocName(string a);
    [DispId(11)]
    void OnChangePrinter();
    [DispId(12)]
    void OnAddRemovePrinter(int a);
    [DispId(13)]
    void OnSettingsAutoChanged(int a);
    /// <summary>
    /// This is the only event with an object parameter, so its third argument can carry any value
    /// the engine passes.
    /// </summary>
    [DispId(14)]
    void OnSettingChanged(string a, string b, object c);
  }

  /// <summary>
  /// Each delegate repeats the parameter list of the _IMPEvents method with the same name, so a
  /// handler can be called with exactly the arguments the engine sent. ComVisible(false) keeps
  /// these managed-only types out of COM.
  /// </summary>
  [ComVisible(false)]
  public delegate void _IMPEvents_OnStartJobEventHandler();

  [ComVisible(false)]
  public delegate void _IMPEvents_OnErrorEventHandler(int a, string b);

  [ComVisible(false)]
  public delegate void _IMPEvents_OnPagePrintedEventHandler(int a);

  [ComVisible(false)]
  public delegate void _IMPEvents_OnAllPagesPrintedEventHandler();

  [ComVisible(false)]
  public delegate void _IMPEvents_OnProgressEventHandler(string a, int b);

  [ComVisible(false)]
  public delegate void _IMPEvents_OnPageReadyEventHandler(int a, string b);

  [ComVisible(false)]
  public delegate void _IMPEvents_OnCancelJobEventHandler();

  [ComVisible(false)]
  public delegate void _IMPEvents_OnUnloadEventHandler();

  [ComVisible(false)]
  public delegate void _IMPEvents_OnRewindJobEventHandler();

  [ComVisible(false)]
  public delegate void _IMPEvents_OnSetDocNameEventHandler(string a);

  [ComVisible(false)]
  public delegate void _IMPEvents_OnChangePrinterEventHandler();

  [ComVisible(false)]
  public delegate void _IMPEvents_OnAddRemovePrinterEventHandler(int a);

  [ComVisible(false)]
  public delegate void _IMPEvents_OnSettingsAutoChangedEventHandler(int a);

  [ComVisible(false)]
  public delegate void _IMPEvents_OnSettingChangedEventHandler(string a, string b, object c);

  /// <summary>
  ///    Event interface that callers subscribe through; the runtime creates the provider for it.
  /// </summary>
  [ComEventInterface(typeof(_IMPEvents), typeof(_IMPEvents_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
  public interface _IMPEvents_Event
  {
    /// <summary>
    /// The tests show two rules for these events. A handler added twice runs twice per event and
    /// needs two removes. Removing a handler that was never added changes nothing.
    /// </summary>
    event _IMPEvents_OnStartJobEventHandler OnStartJob;
    event _IMPEvents_OnErrorEventHandler OnError;
    event _IMPEvents_OnPagePrintedEventHandler OnPagePrinted;
    event _IMPEvents_OnAllPagesPrintedEventHandler OnAllPagesPrinted;
    event _IMPEvents_OnProgressEventHandler OnProgress;
    event _IMPEvents_OnPageReadyEventHandler OnPageReady;
    event _IMPEvents_OnCancelJobEventHandler OnCancelJob;
    event _IMPEvents_OnUnloadEventHandler OnUnload;
    event _IMPEvents_OnRewindJobEventHandler OnRewindJob;
    event _IMPEvents_OnSetDocNameEventHandler OnSetDocName;
    event _IMPEvents_OnChangePrinterEventHandler OnChangePrinter;
    event _IMPEvents_OnAddRemovePrinterEventHandler OnAddRemovePrinter;
    event _IMPEvents_OnSettingsAutoChangedEventHandler OnSettingsAutoChanged;
    event _IMPEvents_OnSettingChangedEventHandler OnSettingChanged;
  }

  internal sealed partial class _IMPEvents_EventProvider
  {
    /// <summary>
    /// The events are implemented explicitly, so they can only be reached through an
    /// _IMPEvents_Event reference. Each accessor hands the delegate to the provider's add_ or
    /// remove_ method for that event.
    /// </summary>
    event _IMPEvents_OnStartJobEventHandler _IMPEvents_Event.OnStartJob
    {
      add { add_OnStartJob(value); }
      remove { remove_OnStartJob(value); }
    }

    event _IMPEvents_OnErrorEventHandler _IMPEvents_Event.OnError
    {
      add { add_OnError(value); }
      remove { remove_OnError(value); }
    }

    event _IMPEvents_OnPagePrintedEventHandler _IMPEvents_Event.OnPagePrinted
    {
      add { add_OnPagePrinted(value); }
      remove { remove_OnPagePrinted(value); }
    }

    event _IMPEvents_OnAllPagesPrintedEventHandler _IMPEvents_Event.OnAllPagesPrinted
    {
      add { add_OnAllPagesPrinted(value); }
      remove { remove_OnAllPagesPrinted(value); }
    }

    event _IMPEvents_OnProgressEventHandler _IMPEvents_Event.OnProgress
    {
      add { add_OnProgress(value); }
      remove { remove_OnProgress(value); }
    }

    event _IMPEvents_OnPageReadyEventHandler _IMPEvents_Event.OnPageReady
    {
      add { add_OnPageReady(value); }
      remove { remove_OnPageReady(value); }
    }

    event _IMPEvents_OnCancelJobEventHandler _IMPEvents_Event.OnCancelJob
    {
      add { add_OnCancelJob(value); }
      remove { remove_OnCancelJob(value); }
    }

    event _IMPEvents_OnUnloadEventHandler _IMPEvents_Event.OnUnload
    {
      add { add_OnUnload(value); }
      remove { remove_OnUnload(value); }
    }

    event _IMPEvents_OnRewindJobEventHandler _IMPEvents_Event.OnRewindJob
    {
      add { add_OnRewindJob(value); }
      remove { remove_OnRewindJob(value); }
    }

    event _IMPEvents_OnSetDocNameEventHandler _IMPEvents_Event.OnSetDocName
    {
      add { add_OnSetDocName(value); }
      remove { remove_OnSetDocName(value); }
    }

    event _IMPEvents_OnChangePrinterEventHandler _IMPEvents_Event.OnChangePrinter
    {
      add { add_OnChangePrinter(value); }
      remove { remove_OnChangePrinter(value); }
    }

    event _IMPEvents_OnAddRemovePrinterEventHandler _IMPEvents_Event.OnAddRemovePrinter
    {
      add { add_OnAddRemovePrinter(value); }
      remove { remove_OnAddRemovePrinter(value); }
    }

    event _IMPEvents_OnSettingsAutoChangedEventHandler _IMPEvents_Event.OnSettingsAutoChanged
    {
      add { add_OnSettingsAutoChanged(value); }
      remove { remove_OnSettingsAutoChanged(value); }
    }

    /// <summary>
    /// The same pattern covers all fourteen events. A new event needs its DispId method, delegate,
    /// event declaration and accessor pair kept in step.
    /// </summary>
    event _IMPEvents_OnSettingChangedEventHandler _IMPEvents_Event.OnSettingChanged
    {
      add { add_OnSettingChanged(value); }
      remove { remove_OnSettingChanged(value); }
    }

    /// <summary>
    /// Called by Dispose: unadvises every helper still listed and releases the connection point.
    /// </summary>
    public void Finalize()
    {
      // Holding the provider's lock for the whole teardown means other code that takes the same
      // lock sees either the live connection or the nulls, never a half-done state.
      lock (this)
      {
        // After a teardown this field is null, so a second call does nothing. The tests rely on
        // this when they dispose early and xUnit disposes again.
        if (m_ConnectionPoint != null)
        {
          // Each helper's cookie identifies its own Advise, and unadvising it stops the engine
          // from calling that sink.
          foreach (_IMPEvents_SinkHelper eventSinkHelper in m_aEventSinkHelpers)
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
          // Drops this code's reference to the engine's connection point.
          System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
          m_ConnectionPoint = null;
          // The list is cleared together with the connection point, and it is only walked while
          // the connection point is non-null.
          m_aEventSinkHelpers = null;
        }
      }
    }
  }
}

/*
 * Bridges COM connection-point events to .NET delegates, and declares a COM interface that returns
 * strings by index. The event provider wraps a connection point container and looks up one
 * connection point lazily. Each add_ accessor creates a new sink helper, registers it with Advise,
 * stores the cookie in it and keeps it in a shared list. When the source raises an event, it calls
 * that method on every advised helper, and each helper forwards only to the single delegate its
 * accessor filled in. A remove_ accessor unadvises the first matching helper and releases the
 * connection point once none remain, so the next add_ starts again through Init.
 */
namespace MP_CORELib
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  ///    Custom event sink helper class.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
  public sealed class _IMPEvents_SinkHelper : _IMPEvents
  {
    /// <summary>
    /// One delegate field per event. The provider sets exactly one of them on each helper it
    /// creates. A helper advised on the connection point receives every event, but it invokes only
    /// the handler it was made for, because the other fields stay null.
    /// </summary>
    public _IMPEvents_OnStartJobEventHandler m_OnStartJobDelegate = null;
    public _IMPEvents_OnErrorEventHandler m_OnErrorDelegate = null;
    public _IMPEvents_OnPagePrintedEventHandler m_OnPagePrintedDelegate = null;
    public _IMPEvents_OnAllPagesPrintedEventHandler m_OnAllPagesPrintedDelegate = null;
    public _IMPEvents_OnProgressEventHandler m_OnProgressDelegate = null;
    public _IMPEvents_OnPageReadyEventHandler m_OnPageReadyDelegate = null;
    public _IMPEvents_OnCancelJobEventHandler m_OnCancelJobDelegate = null;
    public _IMPEvents_OnUnloadEventHandler m_OnUnloadDelegate = null;
    public _IMPEvents_OnRewindJobEventHandler m_OnRewindJobDelegate = null;
    public _IMPEvents_OnSetDocNameEventHandler m_OnSetDocNameDelegate = null;
    public _IMPEvents_OnChangePrinterEventHandler m_OnChangePrinterDelegate = null;
    public _IMPEvents_OnAddRemovePrinterEventHandler m_OnAddRemovePrinterDelegate = null;
    public _IMPEvents_OnSettingsAutoChangedEventHandler m_OnSettingsAutoChangedDelegate = null;
    public _IMPEvents_OnSettingChangedEventHandler m_OnSettingChangedDelegate = null;
    /// <summary>
    /// Holds the cookie that IConnectionPoint.Advise returned for this helper. Unadvise needs this
    /// exact value to end this one subscription, so it must stay unchanged after the provider sets
    /// it.
    /// </summary>
    public int m_dwCookie = 0;

    /// <summary>
    /// The constructor is internal, so helpers can only be created inside this assembly. In the
    /// shown code, the provider's add_ accessors create one helper per subscribed delegate.
    /// </summary>
    internal _IMPEvents_SinkHelper()
    {
    }

    /// <summary>
    /// Called by the COM event source on every advised helper. The null check turns the call into a
    /// no-op on helpers that were created for a different event.
    /// </summary>
    public void OnStartJob()
    {
      if (m_OnStartJobDelegate != null)
        m_OnStartJobDelegate();
    }

    /// <summary>
    /// Forwards the integer and the string unchanged and in the same order to the error handler.
    /// </summary>
    public void OnError(int a, string b)
    {
      if (m_OnErrorDelegate != null)
        m_OnErrorDelegate(a, b);
    }

    public void OnPagePrinted(int a)
    {
      if (m_OnPagePrintedDelegate != null)
        m_OnPagePrintedDelegate(a);
    }

    public void OnAllPagesPrinted()
    {
      if (m_OnAllPagesPrintedDelegate != null)
        m_OnAllPagesPrintedDelegate();
    }

    /// <summary>
    /// The order here is string, then integer. This is the reverse of OnPageReady, and the handler
    /// delegate type must match this order.
    /// </summary>
    public void OnProgress(string a, int b)
    {
      if (m_OnProgressDelegate != null)
        m_OnProgressDelegate(a, b);
    }

    /// <summary>
    /// Takes the integer first and the string second, the opposite order to OnProgress.
    /// </summary>
    public void OnPageReady(int a, string b)
    {
      if (m_OnPageReadyDelegate != null)
        m_OnPageReadyDelegate(a, b);
    }

    public void OnCancelJob()
    {
      if (m_OnCancelJobDelegate != null)
        m_OnCancelJobDelegate();
    }

    public void OnUnload()
    {
      if (m_OnUnloadDelegate != null)
        m_OnUnloadDelegate();
    }

    public void OnRewindJob()
    {
      if (m_OnRewindJobDelegate != null)
        m_OnRewindJobDelegate();
    }

    public void OnSetDocName(string a)
    {
      if (m_OnSetDocNameDelegate != null)
        m_OnSetDocNameDelegate(a);
    }

    public void OnChangePrinter()
    {
      if (m_OnChangePrinterDelegate != null)
        m_OnChangePrinterDelegate();
    }

    /// <summary>
    /// Passes the single integer from the source through to the handler as is.
    /// </summary>
    public void OnAddRemovePrinter(int a)
    {
      if (m_OnAddRemovePrinterDelegate != null)
        m_OnAddRemovePrinterDelegate(a);
    }

    public void OnSettingsAutoChanged(int a)
    {
      if (m_OnSettingsAutoChangedDelegate != null)
        m_OnSettingsAutoChangedDelegate(a);
    }

    /// <summary>
    /// The third argument is typed only as object. The handler must check or cast its runtime type
    /// to use it.
    /// </summary>
    public void OnSettingChanged(string a, string b, object c)
    {
      if (m_OnSettingChangedDelegate != null)
        m_OnSettingChangedDelegate(a, b, c);
    }
  }

  /// <summary>
  ///    Custom event provider class.
  /// </summary>
  internal sealed partial class _IMPEvents_EventProvider : _IMPEvents_Event, IDisposable
  {
    /// <summary>
    /// The container passed to the constructor. Init queries it on the first subscription, and
    /// again after the connection point has been released.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
    /// <summary>
    /// Helpers for live subscriptions, in the order they were added. It is null until the first
    /// add_ and becomes null again after the last remove_. It is set and cleared together with
    /// m_ConnectionPoint.
    /// </summary>
    private System.Collections.ArrayList m_aEventSinkHelpers;
    /// <summary>
    /// The one connection point that all helpers are advised on. A null value means there is no
    /// subscription, and the next add_ will run Init.
    /// </summary>
    private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Asks the container for the connection point of the event interface whose identifier is built
    /// below, then starts an empty helper list. It is only called from add_ accessors, inside the
    /// lock, while m_ConnectionPoint is null.
    /// </summary>
    private void Init()
    {
      System.Runtime.InteropServices.ComTypes.IConnectionPoint pICP;
      System.Guid guid;
      guid = new System.Guid(new byte[] { 0xc5, 0xf6, 0xda, 0xbc, 0xa2, 0x8c, 0xea, 0x4e, 0xa2, 0x99, 0x45, 0xf0, 0xfe, 0x3, 0x65, 0xf5 });
      // The managed FindConnectionPoint returns void, so a failing result surfaces as an
      // exception. In that case m_ConnectionPoint stays null and the list is not created, so the
      // next add_ retries.
      m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pICP);
      m_ConnectionPoint = pICP;
      // The list is created only after the connection point is found, so both fields become
      // non-null together.
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Subscribes a start-job handler. Each call advises a separate helper, so adding the same
    /// delegate twice gives two subscriptions and two calls per event, and each one needs its own
    /// remove.
    /// </summary>
    public void add_OnStartJob(_IMPEvents_OnStartJobEventHandler pDelegate)
    {
      // Locks on the provider itself so that concurrent add_ and remove_ calls cannot interleave
      // their changes to the list and the connection point.
      lock (this)
      {
        // The lookup is lazy: it runs on the first subscription, and again after the last one was
        // removed.
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        // Advise hands the helper to the COM source and returns its cookie. If Advise throws, the
        // helper is never stored or given a delegate, and the list stays as it was.
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        // Only this field is filled in, so this helper responds to start-job calls alone.
        eventSinkHelper.m_OnStartJobDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Removes one subscription whose delegate equals pDelegate. A delegate that was never added,
    /// or a remove before any add, changes nothing.
    /// </summary>
    public void remove_OnStartJob(_IMPEvents_OnStartJobEventHandler pDelegate)
    {
      lock (this)
      {
        // A null list means nothing is subscribed, either because nothing was added yet or because
        // everything was removed, so there is nothing to unadvise.
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        // Count is read before any removal. The loop breaks right after RemoveAt, so the index
        // shift that removal causes never affects the iteration.
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          // Delegate Equals compares target and method, so a newly created delegate for the same
          // method and instance matches the stored one. Only the first match is removed.
          if (eventSinkHelper.m_OnStartJobDelegate != null && eventSinkHelper.m_OnStartJobDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            // Count still holds the size from before RemoveAt, so Count == 1 means the list is now
            // empty. For example, with two handlers the first removal sees Count 2 and keeps the
            // connection point, while the second sees Count 1 and releases it.
            if (Count == 1)
            {
              // Drops the runtime wrapper's reference to the connection point once no handler
              // remains. Clearing both fields sends the next add_ back through Init.
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Same scheme as the start-job pair, for the two-argument error event. Here the helper's error
    /// field is the one filled in.
    /// </summary>
    public void add_OnError(_IMPEvents_OnErrorEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnErrorDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Tests only the error field. Helpers made for other events have it null and are passed over.
    /// </summary>
    public void remove_OnError(_IMPEvents_OnErrorEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnErrorDelegate != null && eventSinkHelper.m_OnErrorDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a handler for the page-printed event, which carries one integer. A new cookie is
    /// stored on a new helper.
    /// </summary>
    public void add_OnPagePrinted(_IMPEvents_OnPagePrintedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnPagePrintedDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Removing the last page-printed handler also ends the whole connection, if no other events
    /// are still subscribed, because all events share one list.
    /// </summary>
    public void remove_OnPagePrinted(_IMPEvents_OnPagePrintedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnPagePrintedDelegate != null && eventSinkHelper.m_OnPagePrintedDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes the argument-less all-pages handler. It shares the list and the connection point
    /// with every other event type.
    /// </summary>
    public void add_OnAllPagesPrinted(_IMPEvents_OnAllPagesPrintedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnAllPagesPrintedDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Count covers helpers of all events, not just this one. The connection point is released only
    /// when this removal empties the shared list.
    /// </summary>
    public void remove_OnAllPagesPrinted(_IMPEvents_OnAllPagesPrintedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnAllPagesPrintedDelegate != null && eventSinkHelper.m_OnAllPagesPrintedDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a progress handler. Its helper forwards the string and integer in that order.
    /// </summary>
    public void add_OnProgress(_IMPEvents_OnProgressEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnProgressDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// If several helpers hold equal progress delegates, each call removes only the earliest one in
    /// the list.
    /// </summary>
    public void remove_OnProgress(_IMPEvents_OnProgressEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnProgressDelegate != null && eventSinkHelper.m_OnProgressDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a page-ready handler on its own helper and cookie.
    /// </summary>
    public void add_OnPageReady(_IMPEvents_OnPageReadyEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnPageReadyDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Leaves the list untouched when no helper holds an equal page-ready delegate.
    /// </summary>
    public void remove_OnPageReady(_IMPEvents_OnPageReadyEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnPageReadyDelegate != null && eventSinkHelper.m_OnPageReadyDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a cancel-job handler. If this is the first subscription of any kind, Init runs
    /// here.
    /// </summary>
    public void add_OnCancelJob(_IMPEvents_OnCancelJobEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnCancelJobDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Unadvises by the cookie stored in the matched helper, so the COM source stops calling that
    /// helper.
    /// </summary>
    public void remove_OnCancelJob(_IMPEvents_OnCancelJobEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnCancelJobDelegate != null && eventSinkHelper.m_OnCancelJobDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes an unload handler. The helper is stored only after Advise succeeds.
    /// </summary>
    public void add_OnUnload(_IMPEvents_OnUnloadEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnUnloadDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// After the final removal the list becomes null. A later remove_ then returns at the null
    /// check without touching the connection point.
    /// </summary>
    public void remove_OnUnload(_IMPEvents_OnUnloadEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnUnloadDelegate != null && eventSinkHelper.m_OnUnloadDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a rewind-job handler that takes no arguments.
    /// </summary>
    public void add_OnRewindJob(_IMPEvents_OnRewindJobEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnRewindJobDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Scans the list from the start, so the earliest matching rewind-job subscription is the one
    /// ended.
    /// </summary>
    public void remove_OnRewindJob(_IMPEvents_OnRewindJobEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnRewindJobDelegate != null && eventSinkHelper.m_OnRewindJobDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a handler that receives the document name as a string.
    /// </summary>
    public void add_OnSetDocName(_IMPEvents_OnSetDocNameEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnSetDocNameDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Matching uses delegate equality, not the string argument the handler receives.
    /// </summary>
    public void remove_OnSetDocName(_IMPEvents_OnSetDocNameEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnSetDocNameDelegate != null && eventSinkHelper.m_OnSetDocNameDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a change-printer handler that takes no arguments.
    /// </summary>
    public void add_OnChangePrinter(_IMPEvents_OnChangePrinterEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnChangePrinterDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Under the same lock as the add_ accessors, so a concurrent add_ cannot run Init while this
    /// call releases the connection point.
    /// </summary>
    public void remove_OnChangePrinter(_IMPEvents_OnChangePrinterEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnChangePrinterDelegate != null && eventSinkHelper.m_OnChangePrinterDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a handler that receives one integer for printer add or remove events.
    /// </summary>
    public void add_OnAddRemovePrinter(_IMPEvents_OnAddRemovePrinterEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnAddRemovePrinterDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Unadvise runs after the helper has left the list. The release happens only for the last
    /// helper overall.
    /// </summary>
    public void remove_OnAddRemovePrinter(_IMPEvents_OnAddRemovePrinterEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnAddRemovePrinterDelegate != null && eventSinkHelper.m_OnAddRemovePrinterDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes a handler that receives one integer when settings change automatically.
    /// </summary>
    public void add_OnSettingsAutoChanged(_IMPEvents_OnSettingsAutoChangedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnSettingsAutoChangedDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// Removal goes through the same steps as the other events, keyed on the settings-auto-changed
    /// field.
    /// </summary>
    public void remove_OnSettingsAutoChanged(_IMPEvents_OnSettingsAutoChangedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnSettingsAutoChangedDelegate != null && eventSinkHelper.m_OnSettingsAutoChangedDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Subscribes the three-argument setting-changed handler: two strings and an object.
    /// </summary>
    public void add_OnSettingChanged(_IMPEvents_OnSettingChangedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_ConnectionPoint == null)
          Init();

        _IMPEvents_SinkHelper eventSinkHelper = new _IMPEvents_SinkHelper();
        int dwCookie;
        m_ConnectionPoint.Advise(eventSinkHelper, out dwCookie);
        eventSinkHelper.m_dwCookie = dwCookie;
        eventSinkHelper.m_OnSettingChangedDelegate = pDelegate;

        m_aEventSinkHelpers.Add(eventSinkHelper);
      }
    }

    /// <summary>
    /// The last pair in the class. Like the others, it releases the shared connection point only
    /// when the list empties.
    /// </summary>
    public void remove_OnSettingChanged(_IMPEvents_OnSettingChangedEventHandler pDelegate)
    {
      lock (this)
      {
        if (m_aEventSinkHelpers == null)
          return;

        _IMPEvents_SinkHelper eventSinkHelper;
        int Count;
        int Index;
        Count = m_aEventSinkHelpers.Count;
        for (Index = 0; Index < Count; Index++)
        {
          eventSinkHelper = (_IMPEvents_SinkHelper)m_aEventSinkHelpers[Index];
          if (eventSinkHelper.m_OnSettingChangedDelegate != null && eventSinkHelper.m_OnSettingChangedDelegate.Equals(pDelegate))
          {
            m_aEventSinkHelpers.RemoveAt(Index);
            m_ConnectionPoint.Unadvise(eventSinkHelper.m_dwCookie);
            if (Count == 1)
            {
              System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
              m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }
            break;
          }
        }
      }
    }

    /// <summary>
    /// Stores the event source as a connection point container. No connection is made here; that
    /// waits for the first add_.
    /// </summary>
    public _IMPEvents_EventProvider(Object container)
    {
      // For a COM object, this cast performs an interface query. It throws InvalidCastException if
      // the object is not a connection point container.
      m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
    }

    /// <summary>
    /// Calls Finalize directly, then removes the object from finalization so the runtime does not
    /// call Finalize a second time.
    /// </summary>
    public void Dispose()
    {
      Finalize();
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  ///    Abstract caller for IImageCollection
  /// </summary>
  [ComImport, Guid("1B52F3DF-CEAE-4DFC-8954-F9C6A64D3137"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), DefaultMember("Item"), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  public interface IImageCollection
  {
    /// <summary>
    /// DefaultMember marks Item as the default member. Item takes an integer index and returns the
    /// string marshaled from a BSTR, with the call carried out through COM interop on the interface
    /// pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string Item([In] int index);
  }
}

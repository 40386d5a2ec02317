/*
 * Tests the event provider against an in-process engine. Each test builds the provider from
 * _IMPEvents_Event's attribute and subscribes handlers. It then makes the engine call every
 * advised sink and checks which handlers ran. Dispose releases the provider after each test. One
 * test also disposes early to check that disposal stops all delivery.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using MP_CORELib;
using Xunit;

public class EventsTests : IDisposable
{
  private readonly EngineStandIn engine = new EngineStandIn();
  private readonly _IMPEvents_Event events;
  private int calls = 0;

  /// <summary>
  /// Does the runtime's part: creates the provider named by _IMPEvents_Event's attribute.
  /// </summary>
  public EventsTests()
  {
    ComEventInterfaceAttribute attribute = typeof(_IMPEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>();
    // The provider is built around the engine, which is the container it asks for the _IMPEvents
    // connection point.
    events = (_IMPEvents_Event)Activator.CreateInstance(attribute.EventProvider, engine);
  }

  /// <summary>
  /// Mono crashes on exit while a connection point's RCW is still held, so every test lets go.
  /// </summary>
  public void Dispose()
  {
    ((IDisposable)events).Dispose();
  }

  private void OnStartJob()
  {
    calls++;
  }

  /// <summary>
  /// Resets the counter and then fires one OnStartJob, so the result is the number of OnStartJob
  /// subscriptions live at that moment.
  /// </summary>
  private int CallsOnStartJob()
  {
    calls = 0;
    engine.Fire(sink => sink.OnStartJob());
    return calls;
  }

  [Fact]
  public void HandlersGetTheEnginesEventsUntilRemovedOrDisposed()
  {
    List<string> seen = new List<string>();
    _IMPEvents_OnErrorEventHandler onError = (code, text) => seen.Add("error " + code + " " + text);
    _IMPEvents_OnPagePrintedEventHandler onPage = page => seen.Add("page " + page);
    events.OnError += onError;
    events.OnPagePrinted += onPage;
    engine.Fire(sink => sink.OnError(7, "jam"));
    engine.Fire(sink => sink.OnPagePrinted(3));
    Assert.Equal(new[] { "error 7 jam", "page 3" }, seen);

    events.OnError -= onError;
    engine.Fire(sink => sink.OnError(8, "x"));
    engine.Fire(sink => sink.OnPagePrinted(4));
    Assert.Equal(new[] { "error 7 jam", "page 3", "page 4" }, seen);

    // The last remove releases the connection point; the next add finds it again.
    events.OnPagePrinted -= onPage;
    events.OnPagePrinted += onPage;
    events.OnStartJob += OnStartJob;
    engine.Fire(sink => sink.OnPagePrinted(5));
    Assert.Equal("page 5", seen[seen.Count - 1]);

    // Disposing early unadvises every sink, so neither the page handler nor OnStartJob runs, even
    // though both are still subscribed.
    Dispose();
    engine.Fire(sink => sink.OnPagePrinted(6));
    // The four entries are error 7, page 3, page 4 and page 5; page 6 is never delivered.
    Assert.Equal(4, seen.Count);
    Assert.Equal(0, CallsOnStartJob());
  }

  [Fact]
  public void AHandlerAddedTwiceNeedsTwoRemoves()
  {
    events.OnStartJob += OnStartJob;
    events.OnStartJob += OnStartJob;
    Assert.Equal(2, CallsOnStartJob());
    events.OnStartJob -= OnStartJob;
    Assert.Equal(1, CallsOnStartJob());
    events.OnStartJob -= OnStartJob;
    Assert.Equal(0, CallsOnStartJob());
  }

  [Fact]
  public void RemovingAnUnknownHandlerOrBeforeAnyAddChangesNothing()
  {
    // A remove before any add, or of a new lambda that was never added, must not throw or disturb
    // the one real subscription.
    events.OnStartJob -= OnStartJob;
    events.OnStartJob += OnStartJob;
    events.OnStartJob -= () => { };
    events.OnCancelJob -= () => { };
    Assert.Equal(1, CallsOnStartJob());
  }
}

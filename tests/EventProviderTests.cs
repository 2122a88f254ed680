/*
 * The QuaveNia event provider and sink helper, joined to the tag component stand-in as a caller
 * joins them: subscriptions, forwarding of each callback, and Dispose.
 */
using System;
using QuaveNia;
using RfTagComponent;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so each test starts
    /// with a fresh component whose cookies begin at 1 and whose counters begin at 0.
    /// </summary>
    public sealed class EventProviderTests : IDisposable
    {
        private readonly TagComponent component = new TagComponent();
        private readonly IIRfTagEvent_EventProvider provider;

        public EventProviderTests()
        {
            provider = new IIRfTagEvent_EventProvider(component.Instance);
        }

        /// <summary>
        /// Mono finalizes the connection point's wrapper before the provider, so a provider left
        /// with live subscriptions must be disposed, not collected.
        /// </summary>
        public void Dispose()
        {
            provider.Dispose();
        }

        [Fact]
        public void EachAddAdvisesItsOwnSinkAndTheLastRemoveReleasesTheConnectionPoint()
        {
            IIRfTagEvent_GetSystemInfoEventHandler info = (group, format) => "info";
            IIRfTagEvent_GetDataSourceDescEventHandler desc = (item, format) => "desc";
            // Removing handlers that were never added, including new lambdas, must neither throw
            // nor look up the connection point: Finds stays 0 until the first add, so the assert
            // below sees 1.
            provider.remove_SetError((enumErrorCode code, object item, ref object value) => true);
            provider.remove_SetDataSourceValue((item, value) => true);
            provider.remove_GetSystemInfo(info);
            provider.remove_GetDataSourceValue((object item, ref object value) => true);
            provider.remove_GetDataSourceDesc(desc);
            provider.add_GetSystemInfo(info);
            // Adding the same delegate twice gives two sinks with cookies 1 and 2, and the
            // description handler gets 3; all three adds share one lookup.
            provider.add_GetSystemInfo(info);
            provider.add_GetDataSourceDesc(desc);
            Assert.Equal(1, component.Finds);
            Assert.Equal(new[] { 1, 2, 3 }, component.Cookies);

            // Removing a handler held by two sinks unadvises the one with the lowest cookie first:
            // 1 goes and 2 stays.
            provider.remove_GetSystemInfo(info);
            Assert.Equal(new[] { 2, 3 }, component.Cookies);
            provider.remove_GetSystemInfo(info);
            // A third remove finds no sink left for info and changes nothing.
            provider.remove_GetSystemInfo(info);
            Assert.Equal(new[] { 3 }, component.Cookies);
            // The connection point stays referenced while any sink is advised.
            Assert.NotEqual(0, component.PointReferences);

            provider.remove_GetDataSourceDesc(desc);
            Assert.Empty(component.Cookies);
            Assert.Equal(0, component.PointReferences);

            // After the release, an add looks the point up again (Finds 2), and cookies continue
            // at 4 because the stub never resets nextCookie.
            provider.add_GetDataSourceDesc(desc);
            Assert.Equal(2, component.Finds);
            Assert.Equal(new[] { 4 }, component.Cookies);
        }

        [Fact]
        public void EachCallbackReachesItsHandlerAndOtherHelpersAnswerTheDefault()
        {
            provider.add_GetDataSourceDesc((item, format) => item + " as " + format);
            provider.add_GetDataSourceValue((object item, ref object value) => { value = item + "=1"; return true; });
            provider.add_GetSystemInfo((group, format) => "group " + group);
            object stored = null;
            provider.add_SetDataSourceValue((item, value) => { stored = value; return true; });
            // The five adds give the sinks cookies 1 to 5 in this order, so the position of each
            // answer in Raise's result names the sink that gave it.
            provider.add_SetError((enumErrorCode code, object item, ref object value) => { value = "error " + (int) code; return true; });

            // Sinks without a delegate for the raised callback answer the default: null for the
            // string callbacks, false for the bool ones.
            Assert.Equal(new object[] { "Serial as text", null, null, null, null }, component.Raise("GetDataSourceDesc", "Serial", "text"));
            // The array itself is passed as params, so the value the handler writes to the ref
            // parameter is left in read[1].
            object[] read = { "Serial", null };
            Assert.Equal(new object[] { false, true, false, false, false }, component.Raise("GetDataSourceValue", read));
            Assert.Equal("Serial=1", read[1]);
            Assert.Equal(new object[] { null, null, "group 7", null, null }, component.Raise("GetSystemInfo", 7, "text"));
            Assert.Equal(new object[] { false, false, false, true, false }, component.Raise("SetDataSourceValue", "Serial", "0815"));
            Assert.Equal("0815", stored);
            object[] error = { (enumErrorCode) 2, "Serial", null };
            Assert.Equal(new object[] { false, false, false, false, true }, component.Raise("SetError", error));
            Assert.Equal("error 2", error[2]);
        }

        [Fact]
        public void DisposeEndsTheLiveSubscriptions()
        {
            provider.add_GetSystemInfo((group, format) => "info");
            provider.add_SetDataSourceValue((item, value) => true);
            // Dispose runs again in the test's own Dispose, so a second call has to leave the
            // component as it is.
            provider.Dispose();
            Assert.Empty(component.Cookies);
            Assert.Equal(0, component.PointReferences);
        }
    }
}

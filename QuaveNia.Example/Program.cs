/*
 * Plays the caller of the QuaveNia interop library: hands the tag component to the event provider,
 * subscribes a handler to each of its five callbacks, has the component raise each one and prints
 * what the handlers answered.
 */
namespace QuaveNia.Example
{
    using System;
    using QuaveNia;
    using RfTagComponent;

    static class Program
    {
        static void Main()
        {
            TagComponent component = new TagComponent();
            // The provider receives the component's COM wrapper, not the TagComponent itself, so
            // it reaches the stub's connection point container only through COM calls.
            IIRfTagEvent_EventProvider provider = new IIRfTagEvent_EventProvider(component.Instance);

            IIRfTagEvent_GetDataSourceDescEventHandler desc = (item, format) => "description of " + item + " as " + format;
            // A ref parameter written by a handler is copied back into the argument array that
            // Raise hands to MethodInfo.Invoke, so Show prints the written value among its
            // arguments.
            IIRfTagEvent_GetDataSourceValueEventHandler read = (object item, ref object value) => { value = item + " = 42"; return true; };
            IIRfTagEvent_GetSystemInfoEventHandler info = (group, format) => "system info group " + group + " as " + format;
            IIRfTagEvent_SetDataSourceValueEventHandler write = (item, value) => { Console.WriteLine("  handler stores {0} = {1}", item, value); return true; };
            IIRfTagEvent_SetErrorEventHandler error = (enumErrorCode code, object item, ref object value) => { value = "retry"; return true; };
            provider.add_GetDataSourceDesc(desc);
            provider.add_GetDataSourceValue(read);
            provider.add_GetSystemInfo(info);
            provider.add_SetDataSourceValue(write);
            provider.add_SetError(error);
            // Counts the sinks that are advised and not yet unadvised; the provider tests expect
            // each add to advise a sink of its own.
            Console.WriteLine("subscriptions: {0}", component.Cookies.Length);

            Show(component, "GetDataSourceDesc", "Serial", "text");
            Show(component, "GetDataSourceValue", "Serial", null);
            Show(component, "GetSystemInfo", 1, "text");
            Show(component, "SetDataSourceValue", "Serial", "0815");
            // enumErrorCode declares no members, so the code passed to SetError is a cast number.
            Show(component, "SetError", (enumErrorCode) 3, "Serial", "failed");

            provider.remove_GetDataSourceDesc(desc);
            provider.remove_GetDataSourceValue(read);
            provider.remove_GetSystemInfo(info);
            provider.remove_SetDataSourceValue(write);
            provider.remove_SetError(error);
            // The provider tests expect the last remove to unadvise every sink and release the
            // connection point, leaving both numbers at 0.
            Console.WriteLine("subscriptions after removing all: {0}, connection point references: {1}", component.Cookies.Length, component.PointReferences);

            // A fresh add after that release has to look the connection point up again.
            provider.add_GetSystemInfo(info);
            Console.WriteLine("connection point references: {0}", component.PointReferences);
            Show(component, "GetSystemInfo", 2, "text");
            provider.Dispose();
            Console.WriteLine("subscriptions after Dispose: {0}, connection point references: {1}", component.Cookies.Length, component.PointReferences);
        }

        /// <summary>
        /// Raise calls the callback on every advised sink in cookie order, so the answer list has
        /// one entry per sink; a sink with no handler for that callback answers null or false.
        /// </summary>
        static void Show(TagComponent component, string callback, params object[] args)
        {
            object[] answers = component.Raise(callback, args);
            // string.Join prints a null element as empty text, so nulls become "null"; args is
            // printed after Raise, so ref values the handlers wrote are shown.
            Console.WriteLine("{0}({1}) -> {2}", callback, string.Join(", ", args), string.Join(", ", Array.ConvertAll(answers, answer => answer ?? "null")));
        }
    }
}

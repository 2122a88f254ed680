/*
 * Plain stand-in for the RFID tag component, a COM component these machines lack. It is a real
 * COM object laid out in unmanaged memory: a connection point container with one connection point
 * for IIRfTagEvent, which keeps the advised sinks by cookie. Raise has the component call a chosen
 * callback on every advised sink, as the real component does when it needs its host.
 */
namespace RfTagComponent
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using QuaveNia;

    public sealed class TagComponent
    {
        const int S_OK = 0, E_NOTIMPL = unchecked((int) 0x80004001), E_NOINTERFACE = unchecked((int) 0x80004002);
        const int CONNECT_E_NOCONNECTION = unchecked((int) 0x80040200), CONNECT_E_CANNOTCONNECT = unchecked((int) 0x80040202);
        static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        static readonly Guid IID_IConnectionPointContainer = new Guid("B196B284-BAB4-101A-B69C-00AA00341D07");
        static readonly Guid IID_IConnectionPoint = new Guid("B196B286-BAB4-101A-B69C-00AA00341D07");

        [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int QueryInterfaceFn(IntPtr self, ref Guid iid, out IntPtr ppv);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int CountFn(IntPtr self);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int OutPtrFn(IntPtr self, out IntPtr result);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int FindFn(IntPtr self, ref Guid iid, out IntPtr ppCP);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int OutGuidFn(IntPtr self, out Guid iid);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int AdviseFn(IntPtr self, IntPtr pUnkSink, out int cookie);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)] delegate int UnadviseFn(IntPtr self, int cookie);

        // The vtables' delegates stay referenced here for the life of the process.
        static readonly Delegate[] containerMethods =
        {
            new QueryInterfaceFn(QueryInterface), new CountFn(AddRef), new CountFn(Release),
            new OutPtrFn(NotImplemented), new FindFn(FindConnectionPoint)
        };
        static readonly Delegate[] pointMethods =
        {
            new QueryInterfaceFn(QueryInterface), new CountFn(AddRef), new CountFn(Release),
            new OutGuidFn(GetConnectionInterface), new OutPtrFn(GetConnectionPointContainer),
            new AdviseFn(Advise), new UnadviseFn(Unadvise), new OutPtrFn(NotImplemented)
        };
        static readonly IntPtr containerVtable = Vtable(containerMethods), pointVtable = Vtable(pointMethods);

        private readonly IntPtr container, point;
        private readonly SortedDictionary<int, object> sinks = new SortedDictionary<int, object>();
        private int nextCookie, containerReferences, pointReferences;

        /// <summary>The component as its host receives it: a COM wrapper over the container.</summary>
        public readonly object Instance;

        /// <summary>How many times the host looked up the connection point.</summary>
        public int Finds { get; private set; }

        public TagComponent()
        {
            IntPtr self = GCHandle.ToIntPtr(GCHandle.Alloc(this));
            container = Block(containerVtable, self);
            point = Block(pointVtable, self);
            Instance = Marshal.GetObjectForIUnknown(container);
        }

        /// <summary>References held on the connection point; 0 once every holder released it.</summary>
        public int PointReferences
        {
            get { return pointReferences; }
        }

        /// <summary>Cookies of the sinks advised and not yet unadvised, in ascending order.</summary>
        public int[] Cookies
        {
            get { return new List<int>(sinks.Keys).ToArray(); }
        }

        /// <summary>
        /// Calls the named IIRfTagEvent callback on every advised sink in cookie order and returns
        /// their answers; a ref argument written by a sink is left in args.
        /// </summary>
        public object[] Raise(string callback, params object[] args)
        {
            MethodInfo method = typeof(IIRfTagEvent).GetMethod(callback);
            List<object> answers = new List<object>();
            foreach (object sink in new List<object>(sinks.Values))
                answers.Add(method.Invoke(sink, args));
            return answers.ToArray();
        }

        static IntPtr Vtable(Delegate[] methods)
        {
            IntPtr table = Marshal.AllocHGlobal(IntPtr.Size * methods.Length);
            for (int i = 0; i < methods.Length; i++)
                Marshal.WriteIntPtr(table, i * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(methods[i]));
            return table;
        }

        static IntPtr Block(IntPtr vtable, IntPtr self)
        {
            IntPtr block = Marshal.AllocHGlobal(IntPtr.Size * 2);
            Marshal.WriteIntPtr(block, vtable);
            Marshal.WriteIntPtr(block, IntPtr.Size, self);
            return block;
        }

        static TagComponent Of(IntPtr block)
        {
            return (TagComponent) GCHandle.FromIntPtr(Marshal.ReadIntPtr(block, IntPtr.Size)).Target;
        }

        static int QueryInterface(IntPtr self, ref Guid iid, out IntPtr ppv)
        {
            TagComponent component = Of(self);
            Guid own = self == component.container ? IID_IConnectionPointContainer : IID_IConnectionPoint;
            ppv = IntPtr.Zero;
            if (iid != IID_IUnknown && iid != own)
                return E_NOINTERFACE;
            ppv = self;
            AddRef(self);
            return S_OK;
        }

        static int AddRef(IntPtr self)
        {
            TagComponent component = Of(self);
            return self == component.container ? ++component.containerReferences : ++component.pointReferences;
        }

        static int Release(IntPtr self)
        {
            TagComponent component = Of(self);
            return self == component.container ? --component.containerReferences : --component.pointReferences;
        }

        static int NotImplemented(IntPtr self, out IntPtr result)
        {
            result = IntPtr.Zero;
            return E_NOTIMPL;
        }

        static int FindConnectionPoint(IntPtr self, ref Guid iid, out IntPtr ppCP)
        {
            TagComponent component = Of(self);
            component.Finds++;
            ppCP = IntPtr.Zero;
            if (iid != typeof(IIRfTagEvent).GUID)
                return CONNECT_E_NOCONNECTION;
            ppCP = component.point;
            AddRef(ppCP);
            return S_OK;
        }

        static int GetConnectionInterface(IntPtr self, out Guid iid)
        {
            iid = typeof(IIRfTagEvent).GUID;
            return S_OK;
        }

        static int GetConnectionPointContainer(IntPtr self, out IntPtr ppCPC)
        {
            ppCPC = Of(self).container;
            AddRef(ppCPC);
            return S_OK;
        }

        static int Advise(IntPtr self, IntPtr pUnkSink, out int cookie)
        {
            TagComponent component = Of(self);
            object sink = Marshal.GetObjectForIUnknown(pUnkSink);
            cookie = 0;
            if (!(sink is IIRfTagEvent))
                return CONNECT_E_CANNOTCONNECT;
            cookie = ++component.nextCookie;
            component.sinks.Add(cookie, sink);
            return S_OK;
        }

        static int Unadvise(IntPtr self, int cookie)
        {
            return Of(self).sinks.Remove(cookie) ? S_OK : CONNECT_E_NOCONNECTION;
        }
    }
}

/*
 * Manages the host's subscriptions to the component's tag callbacks over a COM connection point.
 * The constructor only keeps the component object as a connection point container, and the first
 * add of any handler runs Init to find the connection point. Each add wraps its handler in a new
 * sink helper, advises it and records the cookie in one shared list. Each remove finds the first
 * helper holding an equal delegate of that kind, unadvises it and, when the list empties, releases
 * the connection point so the next add starts over. Every add and remove locks this instance, so
 * list and connection point change together.
 */
namespace QuaveNia
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    public sealed class IIRfTagEvent_EventProvider : System.IDisposable
    {
        /// <summary>
        /// Set once by the constructor and used only to look up the connection point, so it
        /// survives a release and lets Init run again.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// One helper per successful add, of any callback kind, in order of adding; null before the
        /// first add and again after the last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means no subscription is live; each add checks it to decide whether to run Init,
        /// and the last removal sets it back to null.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for IIRfTagEvent's interface ID and starts an empty helper
        /// list; it runs inside the caller's lock, on the first add and on any add after the last
        /// removal.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint tp = null;
            System.Guid refid = typeof(QuaveNia.IIRfTagEvent).GUID;
            // If the component reports failure this call throws before anything is stored, so
            // m_ConnectionPoint stays null and the next add tries the lookup again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref refid, out tp);
            this.m_ConnectionPoint = tp;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Subscribes a handler for the error callback by giving it its own helper and its own
        /// connection, so adding the same handler twice makes two subscriptions with two cookies.
        /// </summary>
        public void add_SetError(QuaveNia.IIRfTagEvent_SetErrorEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = new QuaveNia.IIRfTagEvent_SinkHelper();
                int Cookie = 0;
                // Advise registers the helper as a sink and hands back its cookie; if Advise
                // throws, the helper is never added to the list and the lock is still released by
                // the finally block.
                this.m_ConnectionPoint.Advise(iIRfTagEvent_SinkHelper, out Cookie);
                iIRfTagEvent_SinkHelper.m_dwCookie = Cookie;
                iIRfTagEvent_SinkHelper.m_SetErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(iIRfTagEvent_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unsubscribes the first helper whose error delegate equals handler; delegate equality
        /// compares target and method, so a new delegate for the same method on the same object
        /// matches. A handler that was never added leaves everything unchanged.
        /// </summary>
        public void remove_SetError(QuaveNia.IIRfTagEvent_SetErrorEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // count is read once before the loop; that holds because the loop breaks right
                // after its single RemoveAt. With no live subscription the list is null and
                // count is 0, so nothing changes.
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = (QuaveNia.IIRfTagEvent_SinkHelper) this.m_aEventSinkHelpers[i];
                    // The null check skips helpers made for the other callbacks, whose error
                    // delegate was never set.
                    if (iIRfTagEvent_SinkHelper.m_SetErrorDelegate != null && iIRfTagEvent_SinkHelper.m_SetErrorDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        // The stored cookie tells the connection point which sink to drop.
                        this.m_ConnectionPoint.Unadvise(iIRfTagEvent_SinkHelper.m_dwCookie);
                        // count is the size before removal, so 1 means the shared list is now
                        // empty. Example: add SetError, add GetSystemInfo, then remove both; the
                        // first remove sees count 2 and keeps the connection, and the second sees
                        // count 1 and releases it.
                        if (count == 1)
                        {
                            // ReleaseComObject drops this wrapper's reference to the connection
                            // point; the container field is kept, so Init can find the point again
                            // on a later add.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_SetError, with the handler stored as the data-source-value setter on
        /// its own helper.
        /// </summary>
        public void add_SetDataSourceValue(QuaveNia.IIRfTagEvent_SetDataSourceValueEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = new QuaveNia.IIRfTagEvent_SinkHelper();
                int Cookie = 0;
                this.m_ConnectionPoint.Advise(iIRfTagEvent_SinkHelper, out Cookie);
                iIRfTagEvent_SinkHelper.m_dwCookie = Cookie;
                iIRfTagEvent_SinkHelper.m_SetDataSourceValueDelegate = handler;
                this.m_aEventSinkHelpers.Add(iIRfTagEvent_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same search as remove_SetError but matches only helpers holding a setter delegate, so
        /// helpers added for other callbacks are skipped.
        /// </summary>
        public void remove_SetDataSourceValue(QuaveNia.IIRfTagEvent_SetDataSourceValueEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = (QuaveNia.IIRfTagEvent_SinkHelper) this.m_aEventSinkHelpers[i];
                    if (iIRfTagEvent_SinkHelper.m_SetDataSourceValueDelegate != null && iIRfTagEvent_SinkHelper.m_SetDataSourceValueDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(iIRfTagEvent_SinkHelper.m_dwCookie);
                        if (count == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_SetError, storing the handler for the system-information callback.
        /// </summary>
        public void add_GetSystemInfo(QuaveNia.IIRfTagEvent_GetSystemInfoEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = new QuaveNia.IIRfTagEvent_SinkHelper();
                int Cookie = 0;
                this.m_ConnectionPoint.Advise(iIRfTagEvent_SinkHelper, out Cookie);
                iIRfTagEvent_SinkHelper.m_dwCookie = Cookie;
                iIRfTagEvent_SinkHelper.m_GetSystemInfoDelegate = handler;
                this.m_aEventSinkHelpers.Add(iIRfTagEvent_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first helper whose system-information delegate equals handler; helpers for
        /// the other four callbacks have that field null and are passed over.
        /// </summary>
        public void remove_GetSystemInfo(QuaveNia.IIRfTagEvent_GetSystemInfoEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = (QuaveNia.IIRfTagEvent_SinkHelper) this.m_aEventSinkHelpers[i];
                    if (iIRfTagEvent_SinkHelper.m_GetSystemInfoDelegate != null && iIRfTagEvent_SinkHelper.m_GetSystemInfoDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(iIRfTagEvent_SinkHelper.m_dwCookie);
                        if (count == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_SetError, storing the handler for data-source value reads.
        /// </summary>
        public void add_GetDataSourceValue(QuaveNia.IIRfTagEvent_GetDataSourceValueEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = new QuaveNia.IIRfTagEvent_SinkHelper();
                int Cookie = 0;
                this.m_ConnectionPoint.Advise(iIRfTagEvent_SinkHelper, out Cookie);
                iIRfTagEvent_SinkHelper.m_dwCookie = Cookie;
                iIRfTagEvent_SinkHelper.m_GetDataSourceValueDelegate = handler;
                this.m_aEventSinkHelpers.Add(iIRfTagEvent_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Mirrors the other removes for the value-read delegate, including the release of the
        /// connection point when this was the last helper of any kind.
        /// </summary>
        public void remove_GetDataSourceValue(QuaveNia.IIRfTagEvent_GetDataSourceValueEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = (QuaveNia.IIRfTagEvent_SinkHelper) this.m_aEventSinkHelpers[i];
                    if (iIRfTagEvent_SinkHelper.m_GetDataSourceValueDelegate != null && iIRfTagEvent_SinkHelper.m_GetDataSourceValueDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(iIRfTagEvent_SinkHelper.m_dwCookie);
                        if (count == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_SetError, storing the handler for description requests.
        /// </summary>
        public void add_GetDataSourceDesc(QuaveNia.IIRfTagEvent_GetDataSourceDescEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    this.Init();
                QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = new QuaveNia.IIRfTagEvent_SinkHelper();
                int Cookie = 0;
                this.m_ConnectionPoint.Advise(iIRfTagEvent_SinkHelper, out Cookie);
                iIRfTagEvent_SinkHelper.m_dwCookie = Cookie;
                iIRfTagEvent_SinkHelper.m_GetDataSourceDescDelegate = handler;
                this.m_aEventSinkHelpers.Add(iIRfTagEvent_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first matching description helper; as in every remove, the connection point
        /// is released only when the whole shared list becomes empty, not just this kind of helper.
        /// </summary>
        public void remove_GetDataSourceDesc(QuaveNia.IIRfTagEvent_GetDataSourceDescEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
                for (int i = 0; i < count; i++)
                {
                    QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper = (QuaveNia.IIRfTagEvent_SinkHelper) this.m_aEventSinkHelpers[i];
                    if (iIRfTagEvent_SinkHelper.m_GetDataSourceDescDelegate != null && iIRfTagEvent_SinkHelper.m_GetDataSourceDescDelegate.Equals(handler))
                    {
                        this.m_aEventSinkHelpers.RemoveAt(i);
                        this.m_ConnectionPoint.Unadvise(iIRfTagEvent_SinkHelper.m_dwCookie);
                        if (count == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Only stores the component's wrapper as a connection point container; the cast throws
        /// InvalidCastException if the object does not support that interface, and no connection is
        /// made until the first add.
        /// </summary>
        public IIRfTagEvent_EventProvider(object RCWinstance)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) RCWinstance;
        }

        /// <summary>
        /// Ends the subscriptions still live: unadvises each helper's cookie and releases the
        /// connection point, under the same lock as add and remove. Nothing may escape a finalizer,
        /// so a component that is already gone is passed over.
        /// </summary>
        ~IIRfTagEvent_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                    return;
                foreach (QuaveNia.IIRfTagEvent_SinkHelper iIRfTagEvent_SinkHelper in this.m_aEventSinkHelpers)
                    this.m_ConnectionPoint.Unadvise(iIRfTagEvent_SinkHelper.m_dwCookie);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Calls Finalize on this instance through reflection, then SuppressFinalize keeps the
        /// collector from running it a second time.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}

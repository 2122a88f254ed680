/*
 * Answers the component's callbacks for one subscription by forwarding each call to the delegate
 * the event provider stored for it; a helper made by one add has just one delegate set, so the
 * other callbacks fall back to a default answer.
 */
namespace QuaveNia
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed partial class IIRfTagEvent_SinkHelper
    {
        /// <summary>
        /// Connection cookie returned by Advise, handed back to Unadvise when the handler is
        /// removed.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Bool callbacks answer false when no handler is set, leaving value as the component sent
        /// it.
        /// </summary>
        public bool SetError(enumErrorCode code, object item, ref object value)
        {
            return m_SetErrorDelegate != null && m_SetErrorDelegate(code, item, ref value);
        }

        public bool SetDataSourceValue(object item, object value)
        {
            return m_SetDataSourceValueDelegate != null && m_SetDataSourceValueDelegate(item, value);
        }

        /// <summary>
        /// String callbacks answer null, not an empty string, when no handler is set.
        /// </summary>
        public string GetSystemInfo(int group, string format)
        {
            return m_GetSystemInfoDelegate != null ? m_GetSystemInfoDelegate(group, format) : null;
        }

        public bool GetDataSourceValue(object item, ref object value)
        {
            return m_GetDataSourceValueDelegate != null && m_GetDataSourceValueDelegate(item, ref value);
        }

        public string GetDataSourceDesc(object item, string format)
        {
            return m_GetDataSourceDescDelegate != null ? m_GetDataSourceDescDelegate(item, format) : null;
        }

        internal IIRfTagEvent_SinkHelper()
        {
            m_dwCookie = 0;
            m_SetErrorDelegate = null;
            m_SetDataSourceValueDelegate = null;
            m_GetSystemInfoDelegate = null;
            m_GetDataSourceValueDelegate = null;
            m_GetDataSourceDescDelegate = null;
        }
    }
}

/*
 * The sink helper's other part: it is the IIRfTagEvent sink the provider advises, and holds the
 * one delegate per callback that the provider sets and the sink's methods forward to.
 */
namespace QuaveNia
{
    public sealed partial class IIRfTagEvent_SinkHelper : IIRfTagEvent
    {
        public IIRfTagEvent_SetErrorEventHandler m_SetErrorDelegate;
        public IIRfTagEvent_SetDataSourceValueEventHandler m_SetDataSourceValueDelegate;
        public IIRfTagEvent_GetSystemInfoEventHandler m_GetSystemInfoDelegate;
        public IIRfTagEvent_GetDataSourceValueEventHandler m_GetDataSourceValueDelegate;
        public IIRfTagEvent_GetDataSourceDescEventHandler m_GetDataSourceDescDelegate;
    }
}

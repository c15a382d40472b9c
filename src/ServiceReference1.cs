namespace lanbemex.ServiceReference1
{
    using System.ServiceModel;
    using System.Threading;

    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "ServiceReference1.Service1Soap")]
    public interface Service1Soap
    {
        [OperationContract(Action = "http://tempuri.org/register", ReplyAction = "*")]
        string register(string code, string name);
    }

    /// <summary>
    /// SOAP client of the registration web service; its endpoint is in the program's .config.
    /// </summary>
    public class Service1SoapClient : ClientBase<Service1Soap>, Service1Soap
    {
        public Service1SoapClient()
        {
        }

        /// <summary>
        /// Called from a button, on the UI thread. Mono's HTTP channel can post its reply to that
        /// thread's context while the call blocks it, and then times out; the call runs without it.
        /// </summary>
        public string register(string code, string name)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return base.Channel.register(code, name);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}

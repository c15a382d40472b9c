namespace lanbemex.ServiceReference1
{
    using System.ServiceModel;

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

        public string register(string code, string name)
        {
            return base.Channel.register(code, name);
        }
    }
}

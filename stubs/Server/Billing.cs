/*
 * Stand-in for the company's server: its billing plans, sent with every login answer. Each plan
 * links to an address of the stand-in's file service that holds no page: no payment is taken, so
 * the client keeps finding the user unpaid. The client appends the amount and the user to the query.
 */
using LanbeTor;

namespace ServerStandIn
{
    public static class Billing
    {
        public static PricingOptions[] PricingOptions(ServersInfo servers)
        {
            return new PricingOptions[]
            {
                new PricingOptions { label = "Standard", payAmount = 9.95f, PayPalURL = servers.FileServerURI + "/store/standard.html?plan=standard" },
                new PricingOptions { label = "Pro", payAmount = 19.95f, PayPalURL = servers.FileServerURI + "/store/pro.html?plan=pro" }
            };
        }
    }
}

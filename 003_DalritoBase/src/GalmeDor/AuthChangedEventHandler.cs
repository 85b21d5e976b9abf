using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Mail;
namespace GalmeDor
{
    public delegate void AuthChangedEventHandler(string strErr);

}

// Stand-in for the sign-in of the rest of the fund-subsidy system, which is not part of this module.
// It fills the session values that the system's sign-in leaves for every page (user, name, unit,
// ROC year) from Web.config's appSettings when the session has none. Menu access is still checked
// against the database by each page.
using System;
using System.Configuration;
using System.Web;

namespace tsbficSubisdyParaT.Web.Stubs
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostAcquireRequestState += (sender, e) =>
            {
                var session = ((HttpApplication)sender).Context.Session;
                if (session == null || session["default_UserSysNo"] != null)
                    return;
                var settings = ConfigurationManager.AppSettings;
                session["default_UserSysNo"] = short.Parse(settings["SignIn.UserSysNo"]);
                session["default_UserName"] = settings["SignIn.UserName"];
                session["default_UnitNo"] = settings["SignIn.UnitNo"];
                session["default_Year"] = int.Parse(settings["SignIn.Year"]);
            };
        }

        public void Dispose() { }
    }
}

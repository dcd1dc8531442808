// Stands for: the Microsoft identity platform on this machine, as a program of its own. With a
// credentials file and a port it runs the token endpoint (SignInServer.cs) until it is stopped; with
// --sign-in it stands for the user's interactive sign-in the migrator's token cache comes from: it
// signs a user in through MSAL by the password grant at MIGRATOR_SIGNIN_URL and writes MSAL's token cache.
using System;
using System.IO;
using System.Threading;
using Microsoft.Identity.Client;

namespace SignInStandIn
{
    static class SignInProgram
    {
        // The scope the migrator's PublicClientTokenProvider asks MSAL for.
        const string Scope = "https://outlook.office365.com/EWS.AccessAsUser.All";

        static int Main(string[] args)
        {
            try
            {
                if (args.Length == 2 && int.TryParse(args[1], out int port))
                {
                    using (var server = new SignInServer(args[0], port))
                    {
                        Console.WriteLine(server.Url);
                        Thread.Sleep(Timeout.Infinite);
                    }
                }
                if (args.Length != 6 || args[0] != "--sign-in")
                {
                    Console.Error.WriteLine("usage: SignIn.exe CREDENTIALS-FILE PORT\n       SignIn.exe --sign-in TENANT CLIENT-ID USER PASSWORD TOKEN-CACHE-FILE");
                    return 2;
                }
                PublicClientApplicationBuilder builder = PublicClientApplicationBuilder.Create(args[2]).WithAuthority(MsalRedirect.RealAuthority + "/" + args[1]);
                IPublicClientApplication app = (SignIn.Authority == MsalRedirect.RealAuthority ? builder : builder.WithHttpClientFactory(new MsalRedirect())).Build();
                app.UserTokenCache.SetAfterAccess(a => { if (a.HasStateChanged) File.WriteAllBytes(args[5], a.TokenCache.SerializeMsalV3()); });
                AuthenticationResult r = app.AcquireTokenByUsernamePassword(new[] { Scope }, args[3], args[4]).ExecuteAsync().Result;
                Console.WriteLine("signed in " + r.Account.Username + ", token until " + r.ExpiresOn.ToString("u") + ", cache " + args[5]);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("sign-in: " + e.GetBaseException().Message);
                return 1;
            }
        }
    }
}

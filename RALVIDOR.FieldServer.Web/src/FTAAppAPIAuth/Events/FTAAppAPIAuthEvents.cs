using System;
using System.Security.Claims;
using System.Threading.Tasks;
using RALVIDOR.FieldServer.Web.FTAAppAPIAuth;

namespace RALVIDOR.FieldServer.Web.FTAAppAPIAuth.Events
{
    public class FTAAppAPIAuthEvents
    {
        /// <summary>
        /// Invoked if the SELVIBEX Field API authentication fails
        /// </summary>
        public Func<AuthenticationFailedContext, Task> OnAuthenticationFailed { get; set; } = context => Task.CompletedTask;
        /// <summary>
        /// Invoked after the security token has passed validation and a SELVIBEX Field Api.Identity has been created.
        /// </summary>
        public Func<TokenValidatedContext, Task> OnTokenValidated { get; set; } = context => Task.CompletedTask;

        /// <summary>
        /// Invoked before a challenge is sent back to the caller.
        /// </summary>
        public Func<FTAAppAPIAuthChallengeContext, Task> OnChallenge
        {
            get; 
            set;
        } = context =>
                           {
                               // With no authentication failure the challenge is marked handled,
                               // so the handler sends no 401 or header. Replacing this delegate
                               // changes that default for every challenge.
                               if (context.AuthenticateFailure == null)
                               {
                                   context.HandleResponse();
                               }
                               return Task.CompletedTask;
                           };

        /// <summary>
        /// Delegate that is invoked when the AuthenticationFailed is invoked.
        /// </summary>
        public virtual Task AuthenticationFailed(AuthenticationFailedContext context) => OnAuthenticationFailed(context);

        /// <summary>
        /// Delegate that is invoked when the TokenValidated is invoked.
        /// </summary>
        public virtual Task TokenValidated(TokenValidatedContext context) => OnTokenValidated(context);

        /// <summary>
        /// Invoked before a challenge is sent back to the caller.
        /// </summary>
        public virtual Task Challenge(FTAAppAPIAuthChallengeContext context) => OnChallenge(context);
    }
}

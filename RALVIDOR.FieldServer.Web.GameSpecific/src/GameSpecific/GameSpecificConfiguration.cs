/*
 * Autofac module that wires up the game-specific data services and this assembly's controllers.
 * Each service interface is keyed by field type. The local implementation serves a local network
 * field, and the remote implementation serves both remote and staged fields. A factory delegate
 * over each interface picks the keyed registration and, for non-local fields, passes the given Uri
 * to the service's constructor. Callers therefore only choose a field type and an address, and
 * services are shared within a lifetime scope.
 */
using System;
using Autofac;
using System.Web.Mvc;
using RALVIDOR.GameSpecific.S2017.Interfaces;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.GameSpecific.S2017;
using Autofac.Integration.Mvc;
using Autofac.Integration.WebApi;
using RALVIDOR.Base.Enums;
using RALVIDOR.FieldServer.Web.Controllers;

namespace RALVIDOR.FieldServer.Web.GameSpecific
{
    public class GameSpecificConfiguration : Module 
    {
        protected override void Load(ContainerBuilder builder) 
        {
            base.Load(builder);

            //Field Monitor Game Specific Service
            builder.RegisterType<FieldMonitorGameSpecificLocalDataService>()                
                    .Keyed<IFieldMonitorGameSpecificDataService>(FieldTypes.LocalNetworkField)
                    .InstancePerLifetimeScope();
     
            builder.RegisterType<FieldMonitorGameSpecificRemoteDataService>()
                   .Keyed<IFieldMonitorGameSpecificDataService>(FieldTypes.RemoteField)
                   .InstancePerLifetimeScope();

            // Staged fields reuse the remote type under their own key, so the factory can resolve
            // either key to the same implementation.
            builder.RegisterType<FieldMonitorGameSpecificRemoteDataService>()
                   .Keyed<IFieldMonitorGameSpecificDataService>(FieldTypes.StagedField)
                   .InstancePerLifetimeScope();

            builder.Register<Func<FieldTypes, Uri, IFieldMonitorGameSpecificDataService>>(c =>
            {
                // The current context is captured here so the returned delegate can still resolve
                // services later, after this registration callback has finished; Autofac does not
                // allow c itself to be used that way.
                var ctx = c.Resolve<IComponentContext>();

                return (fieldType, uri) =>
                {
                    IFieldMonitorGameSpecificDataService returnService = null;
                    // Only the local field is resolved without the Uri. Every other field type
                    // gets the Uri as a typed constructor parameter, and a key with no
                    // registration makes ResolveKeyed throw.
                    if (fieldType == FieldTypes.LocalNetworkField)
                    {
                        returnService = ctx.ResolveKeyed<IFieldMonitorGameSpecificDataService>(fieldType);
                    }
                    else
                    {
                        returnService = ctx.ResolveKeyed<IFieldMonitorGameSpecificDataService>(fieldType, new TypedParameter(typeof(Uri), uri));
                    }

                    return returnService;
                };
            });

            builder.RegisterType<AudienceGameSpecificLocalDataService>()
                   .Keyed<IAudienceGameSpecificDataService>(FieldTypes.LocalNetworkField)
                   .InstancePerLifetimeScope();

            builder.RegisterType<AudienceGameSpecificRemoteDataService>()
                   .Keyed<IAudienceGameSpecificDataService>(FieldTypes.RemoteField)
                   .InstancePerLifetimeScope();

            builder.RegisterType<AudienceGameSpecificRemoteDataService>()
                   .Keyed<IAudienceGameSpecificDataService>(FieldTypes.StagedField)
                   .InstancePerLifetimeScope();

            // Same shape as the field monitor factory above, applied to the audience services.
            builder.Register<Func<FieldTypes, Uri, IAudienceGameSpecificDataService>>(c =>
            {
                var ctx = c.Resolve<IComponentContext>();

                return (fieldType, uri) =>
                {
                    IAudienceGameSpecificDataService returnService = null;
                    if (fieldType == FieldTypes.LocalNetworkField)
                    {
                        returnService = ctx.ResolveKeyed<IAudienceGameSpecificDataService>(fieldType);
                    }
                    else
                    {
                        returnService = ctx.ResolveKeyed<IAudienceGameSpecificDataService>(fieldType, new TypedParameter(typeof(Uri), uri));
                    }

                    return returnService;
                };
            });

            // One instance per HTTP request for both MVC and Web API controllers, so each request
            // reads the settings again.
            builder.RegisterControllers(typeof(FieldMonitorGameSpecificController).Assembly).InstancePerRequest();
            builder.RegisterApiControllers(typeof(FieldMonitorGameSpecificController).Assembly).InstancePerRequest();
        }
    }
}

/*
 * Builds, registers, unregisters and lists .NET Remoting IPC channels for the service and its
 * clients. The server channel listens on a fixed pipe name, while each client process listens on
 * its own name so the service can call back into it. Both creators limit access to the
 * Authenticated Users group when its name resolves and use binary formatting at the Full filter
 * level. They trace any failure and then rethrow it, whereas DestroyIpcChannel traces a failure
 * and swallows it.
 */
namespace JalraNo.DiskMgt.Common.Ipc
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Ipc;
    using System.Runtime.Serialization.Formatters;
    using System.Security.Principal;
    using Log;

    #endregion

    public static class IpcChannelHelper
    {
        #region Methods

        public static IpcChannel CreateServerIpcChannel()
        {
            IpcChannel channel;
            try
            {
                // Serializer
                BinaryServerFormatterSinkProvider serializationProvider = new BinaryServerFormatterSinkProvider();
                // The Full filter level lets the server formatter deserialize every serializable
                // type, including object references passed for callbacks, not only the reduced Low
                // set.
                serializationProvider.TypeFilterLevel = TypeFilterLevel.Full;

                // Deserializer
                BinaryClientFormatterSinkProvider deserializationProvider = new BinaryClientFormatterSinkProvider();

                // Identify authenticated users
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                // The SID is turned into a localized account name because authorizedGroup takes a
                // name; when the translated account is null, the group property is left unset.
                NTAccount account = (sid.Translate(typeof(NTAccount))) as NTAccount;

                // Transport
                IDictionary transportProperties = new Hashtable();
                transportProperties["name"] = Constants.ServerChannelName;
                transportProperties["portName"] = Constants.ServerChannelPortName;

                // Authorize authenticated users
                if (account != null)
                {
                    transportProperties["authorizedGroup"] = account.Value;
                }

                transportProperties["secure"] = "True";

                // IpcChannel takes the client sink provider before the server sink provider, and
                // both creators pass the binary client formatter first.
                channel = new IpcChannel(transportProperties, deserializationProvider, serializationProvider);
                // Registering a channel whose name is already registered throws; the exception
                // lands in the catch below and is rethrown after tracing.
                ChannelServices.RegisterChannel(channel, false);
            }
            catch (Exception ex)
            {
                Support.TraceMessage(
                    TraceLevel.Error,
                    Component.Ipc,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "CreateServerIpcChannel on {0} failed. {1}",
                        Constants.ServerChannelPortName,
                        ex.Message));
                throw;
            }

            return channel;
        }

        public static IpcChannel CreateClientIpcChannel()
        {
            IpcChannel channel;
            try
            {
                // Serializer
                BinaryClientFormatterSinkProvider serializationProvider = new BinaryClientFormatterSinkProvider();

                // Deserializer
                BinaryServerFormatterSinkProvider deserializationProvider = new BinaryServerFormatterSinkProvider();
                // The client also hosts a server sink at Full level because the service calls back
                // into it over this channel.
                deserializationProvider.TypeFilterLevel = TypeFilterLevel.Full;

                // Identify authenticated users
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                NTAccount account = (sid.Translate(typeof(NTAccount))) as NTAccount;

                // Transport
                IDictionary transportProperties = new Hashtable();
                transportProperties["name"] = Constants.ClientChannelName;
                // Constants.ClientName combines the application GUID, a random number and a
                // timestamp, computed once per process, so concurrent clients get distinct pipe
                // names.
                transportProperties["portName"] = Constants.ClientName;

                // Authorize authenticated users
                if (account != null)
                {
                    transportProperties["authorizedGroup"] = account.Value;
                }

                transportProperties["typeFilterLevel"] = TypeFilterLevel.Full;
                transportProperties["secure"] = "True";

                channel = new IpcChannel(transportProperties, serializationProvider, deserializationProvider);
                ChannelServices.RegisterChannel(channel, false);
            }
            catch (Exception ex)
            {
                Support.TraceMessage(
                    TraceLevel.Error,
                    Component.Ipc,
                    string.Format(
                        CultureInfo.CurrentCulture, "CreateClientIpcChannel for {0} failed. {1}", Constants.ClientName, ex.Message));
                throw;
            }

            return channel;
        }

        public static void DestroyIpcChannel(IpcChannel channel)
        {
            try
            {
                // Failures are traced but not rethrown, so teardown code continues.
                ChannelServices.UnregisterChannel(channel);
            }
            catch (Exception ex)
            {
                Support.TraceMessage(
                    TraceLevel.Error,
                    Component.Ipc,
                    string.Format(CultureInfo.CurrentCulture, "DestroyIpcChannel on {0} failed. {1}", channel.ChannelName, ex.Message));
            }
        }

        public static string RegisteredIpcChannels()
        {
            string channels = string.Empty;
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
            {
                if (channel is IpcChannel)
                {
                    ChannelDataStore channelDataStore = (ChannelDataStore)((IpcChannel)channel).ChannelData;
                    foreach (string channelUri in channelDataStore.ChannelUris)
                    {
                        // Each URI adds "name (uri) " with a trailing space; when no IPC channels
                        // are registered, the result is empty.
                        channels += string.Format(
                            CultureInfo.CurrentCulture, "{0} ({1}) ", channel.ChannelName, channelUri);
                    }
                }
            }

            return channels;
        }

        #endregion
    }
}

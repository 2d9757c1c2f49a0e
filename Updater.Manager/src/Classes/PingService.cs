/*
 * Checks whether a host answers ICMP echo, in two ways. Ping makes up to four attempts and
 * classifies the replies into a PingResult for the IPingService interface. The static PingHost
 * always makes four attempts and returns a ping-style text message. Each attempt sends a 32-byte
 * zero buffer with a 1000 ms timeout, a TTL of 128 and fragmentation disallowed.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Updater.Manager.Enums;
using Updater.Manager.Interfaces;

namespace Updater.Manager.Classes
{
    public class PingService : IPingService
    {
        /// <summary>
        /// The result of the last attempt made is the one returned; for example TimedOut, TimedOut,
        /// Unreachable, TimedOut returns TimedOut.
        /// </summary>
        public PingResult Ping(string ip)
        {
            PingResult pingResult = PingResult.Failed;
            for (int tries = 0; tries < 4; tries++)
            {
                // A new Ping is made for every attempt and disposed after it. Exceptions from Send
                // are not caught here and reach the caller.
                Ping ping = new Ping();
                PingOptions pingOptions = new PingOptions
                {
                    DontFragment = true,
                    Ttl = 128
                };
                byte[] buffer = new byte[32];
                PingReply pingReply = ping.Send(ip, 1000, buffer, pingOptions);
                ping.Dispose();
                if (pingReply == null)
                {
                    pingResult = PingResult.Failed;
                }
                else
                {
                    switch (pingReply.Status)
                    {
                        case IPStatus.Success:
                            pingResult = PingResult.Success;
                            break;
                        case IPStatus.TimedOut:
                            pingResult = PingResult.TimedOut;
                            break;
                        // Every destination-unreachable variant folds into the single Unreachable
                        // result.
                        case IPStatus.DestinationNetworkUnreachable:
                        case IPStatus.DestinationHostUnreachable:
                        case IPStatus.DestinationProtocolUnreachable:
                        case IPStatus.DestinationPortUnreachable:
                        case IPStatus.DestinationUnreachable:
                            pingResult = PingResult.Unreachable;
                            break;
                        // Any other status, such as an expired TTL, counts as Failed.
                        default:
                            pingResult = PingResult.Failed;
                            break;
                    }
                    // Only a success ends the loop early; every other outcome is retried until the
                    // four attempts are used up.
                    if (pingResult == PingResult.Success)
                    {
                        break;
                    }
                }
            }
            return pingResult;
        }

        /// <summary>
        /// Unlike Ping, this reuses one Ping object for all four attempts, turns ping and socket
        /// exceptions into messages, and has no early exit, so the message describes only the
        /// fourth attempt even when earlier attempts succeeded.
        /// </summary>
        public static string PingHost(string ip)
        {
            string replyMessage = string.Empty;
            PingOptions pingOptions = new PingOptions
            {
                DontFragment = true,
                Ttl = 128
            };

            Ping ping = new Ping();
            byte[] buffer = new byte[32];

            for (int tries = 0; tries < 4; tries++)
            {
                try
                {
                    PingReply pingReply = ping.Send(ip, 1000, buffer, pingOptions);
                    if (pingReply != null)
                    {
                        switch (pingReply.Status)
                        {
                            case IPStatus.Success:
                                // The bytes figure is the length of the echoed buffer, and the TTL
                                // is read from the reply's options.
                                replyMessage = string.Format("Reply from {0}: bytes={1} time={2}ms TTL={3}",
                                                    pingReply.Address,
                                                    pingReply.Buffer.Length,
                                                    pingReply.RoundtripTime,
                                                    pingReply.Options.Ttl);
                                break;
                            case IPStatus.TimedOut:
                                replyMessage = "Connection has timed out...";
                                break;
                            default:
                                replyMessage = string.Format(
                                    "Ping failed: {0}", pingReply.Status);
                                break;
                        }
                    }
                    else
                    {
                        replyMessage = "Connection failed for an unknown reason...";
                    }
                }
                catch (PingException pingException)
                {
                    replyMessage = string.Format("Connection Error: {0}", pingException.Message);
                }
                catch (SocketException socketException)
                {
                    replyMessage = string.Format("Connection Error: {0}", socketException.Message);
                }
            }
            ping.Dispose();
            return replyMessage;
        }
    }
}

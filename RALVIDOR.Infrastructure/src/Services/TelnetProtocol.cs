/*
 * Telnet negotiation command byte values and the suppress-go-ahead option code.
 */
using System.Net.Sockets;

namespace RALVIDOR.Infrastructure.Services
{
    enum Verbs
    {
        WILL = 251,
        WONT = 252,
        DO = 253,
        DONT = 254,
        IAC = 255
    }

    enum Options
    {
        SGA = 3
    }
}

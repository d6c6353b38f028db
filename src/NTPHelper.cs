/*
 * GetNetworkTime returns the local clock and ignores its server argument; SwapEndianness reverses
 * the byte order of the low 32 bits.
 */
using UnityEngine;
using System.Net.Sockets;
using System;

public class NTPHelper
{
  public static DateTime GetNetworkTime(string ntpServer = "pool.ntp.org")
  {
    return DateTime.Now;
  }

  static uint SwapEndianness(ulong x)
  {
    // Example: 0x11223344 becomes 0x44332211.
    return (uint)(((x & 0x000000ff) << 24) +
        ((x & 0x0000ff00) << 8) +
        ((x & 0x00ff0000) >> 8) +
        ((x & 0xff000000) >> 24));
  }
}

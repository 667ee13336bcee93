using System;
using System.Collections.Generic;

namespace App
{
    // Call proxies of MainForm that take a WellevioPacket or the session's packet list.
    internal static class SingletonHolder1003 { internal static WellevioPacket Call(List<WellevioPacket> list, int index) => list[index]; }
    internal static class SingletonHolder050 { internal static int Call(List<WellevioPacket> list) => list.Count; }
    internal static class SingletonHolder071 { internal static DateTime Call(WellevioPacket packet) => packet.Time; }
    internal static class SingletonHolder1373 { internal static string Call(WellevioPacket packet) => packet.DetailedText; }
    internal static class SingletonHolder138 { internal static void Call(DevExpress.XtraGrid.Views.Grid.GridView view, int rowHandle, bool invalidate) => view.MakeRowVisible(rowHandle, invalidate); }
    internal static class SingletonHolder064 { internal static string Call(WellevioPacket packet) => packet.SearchText; }
}

// STAND-IN, not the real thing: the connection interfaces of the interop facade of the desktop's
// native TSI6 library (TSI_ICONNECTXML, TSI_IPARTIALFAILURE).
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6
{
    internal sealed class TSI_ICONNECTXML
    {
        /// <summary>The business-process id and the partial-failure setting of each connection.</summary>
        internal readonly Dictionary<uint, string> BusinessProcessIds = new Dictionary<uint, string>();
        internal readonly Dictionary<uint, bool> PartialFailure = new Dictionary<uint, bool>();

        /// <summary>Opens a connection with the client's TSI XML; CONNECTING, then CONNECTED follow on the callback.</summary>
        public TSI_RESULT Connect(TSI_CALLBACK callback, out uint connectionId, TSI_CONNECTINFOXML info, IntPtr tag)
        {
            connectionId = 0;
            if (callback == null || info == null || string.IsNullOrEmpty(info.Client))
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            try
            {
                new XmlDocument().LoadXml(info.Configuration ?? "");
            }
            catch (XmlException)
            {
                return TSI_RESULT.ERR_INVALID_PARAM;
            }
            var connection = TSI6Module.NewRequest(0, callback, tag, "connection");
            connectionId = connection.Id;
            connection.Post(TSI_MSG.CONNECTING, TSI_RESULT.OK);
            connection.Post(TSI_MSG.CONNECTED, TSI_RESULT.OK);
            return TSI_RESULT.OK;
        }

        public TSI_RESULT Close(uint connectionId)
        {
            lock (TSI6Module.Sync)
            {
                BusinessProcessIds.Remove(connectionId);
                PartialFailure.Remove(connectionId);
            }
            return TSI6Module.IsConnection(connectionId) ? TSI6Module.Close(connectionId) : TSI_RESULT.ERR_INVALID_ID;
        }

        public TSI_RESULT SetBusinessProcessID(uint connectionId, string id)
        {
            if (!TSI6Module.IsConnection(connectionId))
            {
                return TSI_RESULT.ERR_INVALID_ID;
            }
            lock (TSI6Module.Sync)
            {
                BusinessProcessIds[connectionId] = id;
            }
            return TSI_RESULT.OK;
        }
    }

    internal sealed class TSI_IPARTIALFAILURE
    {
        /// <summary>Keeps whether the connection asks for partial-failure notices.</summary>
        public TSI_RESULT NotifyPartialFailure(uint connectionId, bool enable)
        {
            if (!TSI6Module.IsConnection(connectionId))
            {
                return TSI_RESULT.ERR_INVALID_ID;
            }
            TSI6Module.QueryInterface(out TSI_ICONNECTXML connect);
            lock (TSI6Module.Sync)
            {
                connect.PartialFailure[connectionId] = enable;
            }
            return TSI_RESULT.OK;
        }
    }
}

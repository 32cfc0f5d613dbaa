/*
 * Loads the full exchange list over an existing TSI6 connection. MakeTSIRequest opens an exchange
 * asset list with every field in its mask. The callback adds one Exchange, built from its short
 * name, long name and suffix, for each LOAD_DATA message. At LOAD_END it sends them all as an
 * ExchangeCollection and marks the subscription Live and Connected. Failed open results and status
 * changes go to the base class handlers, and CloseTSIRequest closes the list by its request id.
 */
using ZenraNix.DataAPI.DataProvider;
using ZenraNix.DataAPI.XenithServices.Common;
using ZenraNix.DataAPI.Logging;
using ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
using System;
using System.Collections.Generic;

namespace ZenraNix.DataAPI.XenithServices.TSI6Provider
{
    internal class ExchangeSubscriptionTSI: SubscriptionTSIBase<object, IExchangeDataLoadEventArgs>, IExchangeSubscriptionDataProvider
    {
        private static readonly ILogger _logger = LoggerFactory.Current.GetLogger(typeof(ExchangeSubscriptionTSI));

        private List<IExchange> _exchangeList = new List<IExchange>();

        public ExchangeSubscriptionTSI(IConnectionData connectionData)
            :base(connectionData)
        {
        }

        protected override TSI_RESULT MakeTSIRequest(object request)
        {
            TSI_IASSET iAsset;
            TSI6Module.QueryInterface(out iAsset);
            TSI_ASSETLIST_REQINFO param = new TSI_ASSETLIST_REQINFO
            {
                Type = TSI_ASSETLIST_REQTYPE.EXCHANGE,
                Mask = (uint)TSI_ASSETLIST_EXCH_MASK.ALL
            };

            // _requestId is filled here and later passed to Close.
            return iAsset.OpenAssetList(_connectionId, _tsiCallback, out _requestId, param, IntPtr.Zero);
        }

        protected override TSI_RESULT CloseTSIRequest()
        {
            TSI_IASSET iAsset;
            TSI6Module.QueryInterface(out iAsset);

            return iAsset.Close(_requestId);
        }

        protected override void OnTSICallbackHandler(uint requestID, TSI_MSG msg, TSI_RESULT status, IntPtr ipData, IntPtr tag)
        {
            switch (msg)
            {
                case TSI_MSG.OPEN_ASSETLIST_STATUS:
                    // Only a failed open is acted on; a successful one is followed by the load
                    // messages.
                    if (status != TSI_RESULT.OK)
                    {
                        HandleRequestError(status);
                    }
                    break;
                case TSI_MSG.ASSETLIST_LOAD_START:
                    SetState(SubscriptionState.Loading);
                    break;
                case TSI_MSG.ASSETLIST_LOAD_DATA:
                    // Two reads are needed: ipData points to the asset-list value, and its Data
                    // pointer points to the exchange record.
                    var alistValue = TSIMarshal.PtrToStructure<TSI_ASSETLIST_VALUE>(ipData);
                    var exchange = TSIMarshal.PtrToStructure<TSI_ALIST_EXCHANGE>(alistValue.Data);
                    var exch = new Exchange(exchange.ShortName, exchange.LongName, exchange.Suffix);
                    _exchangeList.Add(exch);
                    break;
                case TSI_MSG.ASSETLIST_LOAD_END:
                    // Sent at each load end, as an array copy of every exchange added so far.
                    SendData(new ExchangeDataLoadEventArgs(new ExchangeCollection(_exchangeList.ToArray())));
                    SetStatus(DataStatus.Live);
                    SetState(SubscriptionState.Connected);
                    break;
                case TSI_MSG.STATUS_CHANGE:
                    // The native status is a 32-bit int at ipData.
                    var tsiStatus = (TSI_REQUEST_STATUS)TSIMarshal.ReadInt32(ipData);
                    HandleStatusChange(tsiStatus);
                    break;
                default:
                    _logger.DebugFormat("received unknown msg={0}", msg);
                    break;
            }
        }

        protected override string SubscriptionName { get { return "Exchange"; } }

        protected override ILogger Logger { get { return _logger; } }
    }
}

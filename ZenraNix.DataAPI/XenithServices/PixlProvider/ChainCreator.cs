using ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;

namespace ZenraNix.DataAPI.XenithServices.PixlProvider
{
    /// <summary>
    /// Makes the Data API's chain item of a chain item PIXL added, changed or removed.
    /// </summary>
    static class ChainCreator
    {
        public static ChainDataLoadEventArgs Create(IChainRequest request, ChainItemEventArgs e)
        {
            return new ChainDataLoadEventArgs(e.Item, e.UpdateType);
        }
    }
}

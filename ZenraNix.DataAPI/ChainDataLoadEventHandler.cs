/*
 * Signature for handlers of chain-data load events, receiving IChainDataLoadEventArgs.
 */
namespace ZenraNix.DataAPI
{
    public delegate void ChainDataLoadEventHandler(object sender, IChainDataLoadEventArgs e);
}

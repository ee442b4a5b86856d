/*
 * Declares a generic event handler whose event arguments carry a payload of type TData.
 */
namespace Setup
{
    public delegate void DataEventHandler<TData>(object sender, DataEventArgs<TData> e);
}

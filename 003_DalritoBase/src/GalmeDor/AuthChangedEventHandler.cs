/*
 * Declares a callback type that receives one string, named as an error.
 */
namespace GalmeDor
{
    public delegate void AuthChangedEventHandler(string strErr);

}

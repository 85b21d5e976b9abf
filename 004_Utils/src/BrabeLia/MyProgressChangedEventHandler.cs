/*
 * Declares the handler signature for events that pass a sender and MyProgressChangedEventArgs.
 */
namespace BrabeLia
{
    public delegate void MyProgressChangedEventHandler(object sender, MyProgressChangedEventArgs e);
}

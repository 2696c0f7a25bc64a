/*
 * Declares two generic event callbacks that take a sender and view event arguments.
 */
namespace Analysis_Part
{
    public delegate void ViewHandler0<IView>(IView sender, ViewEventArgs e);
	public delegate void ViewHandler1<IView>(IView sender, ViewEventCreateMatrix e);
}

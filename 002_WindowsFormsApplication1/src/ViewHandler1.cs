/*
 * Declares two generic event callbacks that take a sender and view event arguments.
 */
namespace WindowsFormsApplication1
{
    public delegate void ViewHandler0<IView>(IView sender, ViewEventArgs e);
	public delegate void ViewHandler1<IView>(IView sender, ViewEventCreateMatrix e);
}

namespace WindowsFormsApplication1
{
}

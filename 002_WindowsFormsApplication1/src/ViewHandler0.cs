namespace Analysis_Part
{
}

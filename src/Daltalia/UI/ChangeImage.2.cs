namespace Daltalia.UI
{
}

namespace Prinelix.UI.Crafting
{
}

namespace Project.Scripts.UI.Popup
{
}

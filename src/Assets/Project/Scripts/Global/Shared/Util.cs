namespace Util
{
}

/*
 * The server kind held in ValidationSettings.ServerType; External is its only value.
 */
namespace Galvelin.Connect
{
    public enum ServerTypeEnum
    {
        External = 0
    }
}

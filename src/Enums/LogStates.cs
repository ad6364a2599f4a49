/*
 * Categories passed with each message to the logger's WriteToLog method.
 */
namespace UITFS.Enums
{
    public enum LogStates
    {
        ServerError,
        CmdError,
        CmdRespon,
        InnerMassege,
        ConfigFileError
    }


}

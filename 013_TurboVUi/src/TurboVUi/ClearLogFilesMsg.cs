/*
 * Empty message class whose only content is its type.
 */
namespace TurboVUi
{
   public class ClearLogFilesMsg {
       public ClearLogFilesMsg() {}
   }
}

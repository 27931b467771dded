/*
 * Records an object as type UNKNOWN with only its ID, so position and size stay zero.
 */
namespace N_Presentation
{
   /// <summary>
   /// Unknown object
   /// </summary>
   public class Pr_Unknown : Pr_SlideObject
   {
       public Pr_Unknown(int id)
           : base(N_EngineGlobals.ObjectType.UNKNOWN)
       {
           ID = id;
       }
   }
}

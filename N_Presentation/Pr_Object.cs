using N_EngineGlobals;

namespace N_Presentation
{
    /// <summary>
    /// The lowest leve type of PowerPoint's object.
    /// This class Pr_Object is the root of all other classes in 
    /// Presentation module.
    /// </summary>
    public class Pr_Object 
    {
        #region properties
        public ObjectType _type { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// The type is fixed by each subclass constructor and is what slide queries match on.
        /// </summary>
        public Pr_Object(ObjectType type)
        {
            this._type = type;
        }
        #endregion
    }
}

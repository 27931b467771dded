/*
 * Base class that gives data objects a recursive clone.
 */
namespace N_EngineGlobals
{
    public class THData
    {
        public virtual THData deepClone()
        {
            THData clone = (THData)this.MemberwiseClone();

            // MemberwiseClone copies every field shallowly. Only public fields that hold a THData
            // then get their own deep clone. Lists, arrays and private fields still share
            // references with the original.
            var fields = this.GetType().GetFields();
            foreach (var field in fields)
            {
                var value = field.GetValue(this);
                if (value is THData)
                {
                    var cloneValue = ((THData)value).deepClone();
                    field.SetValue(clone, cloneValue);
                }
            }

            return clone;
        }
    }
}

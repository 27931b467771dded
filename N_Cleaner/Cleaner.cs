/*
 * Runs each registered cleaner over a presentation in the order it was added, ignoring their
 * results; the constructor registers only the repeating-object cleaner.
 */
using System.Collections.Generic;
using N_Presentation;

namespace N_Cleaner
{
  public class Cleaner
  {
    readonly List<ICleaner> _cleanClasses = new List<ICleaner>();
    
    public Cleaner()
    {
      addCleanClasses();
    }

    public void clean(Pr_Presentation presentation)
    {
      foreach (var cleanClass in _cleanClasses)
      {
        cleanClass.clean(presentation);
      }
    }

    void addCleanClasses()
    {
      _cleanClasses.Add(new CleanRepeatingObjs());
    }
  }
}

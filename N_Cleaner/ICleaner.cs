/*
 * Contract that each cleaner implements: it takes a presentation and returns a flag.
 */
using N_Presentation;

namespace N_Cleaner
{
  interface ICleaner
  {
    bool clean(Pr_Presentation presentation);
  }
}

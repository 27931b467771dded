/*
 * Contract for slide rewrites: Execute reports whether it changed the slide.
 */
using N_Presentation;

namespace N_Normalizer
{
    interface INormalizer
    {
        bool Execute(Pr_Slide slide);
    }
}

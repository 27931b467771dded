using System.Collections.Generic;
using N_Design;
using N_Database;

namespace N_Designer
{
    /// <summary>
    /// Decides whether a set of images may appear together, based on the database's image-to-group
    /// map and its excluded-groups flags.
    /// </summary>
    class ImageGroups
    {
        Database _database;
        public ImageGroups(Database database)
        {
            _database = database;
        }
        /// <summary>
        /// Rules: if every image shares at least one group, the set is allowed. Otherwise it is
        /// rejected when any two images share a group, or when any image belongs to a group flagged
        /// as excluded. With either map missing, every set is allowed.
        /// </summary>
        public bool isImageGroupCompliant(List<DeC_ScoredImage> images)
        {
            if (_database._imageGroups == null || _database._imageGroupsEx == null)
                return true;
            HashSet<int> intersectSets = new HashSet<int>();
            //create intersection group
            bool first = true;
            foreach (DeC_ScoredImage image in images)
            {
                if (_database._imageGroups.ContainsKey(image._imageData._imageID))
                {
                    if (first)
                    {
                        intersectSets = new HashSet<int>(_database._imageGroups[image._imageData._imageID]);
                    }
                    else
                    {
                        intersectSets.IntersectWith(_database._imageGroups[image._imageData._imageID]);
                    }
                }
                else
                {
                    // it probably means that _imageGroups and the image don't match (image doesn't exist in database), especially when we clear intersectSets.Clear()
                    intersectSets.Clear(); 
                }
                // An image not in the map clears the shared set for good, since later
                // intersections with an empty set stay empty.
                first = false;
            }
            //if we have something left in the group hierarchy, we know that all the images have an intersection
            if (intersectSets.Count > 0)
            {
                return true;
            }
            else // we might have no intersections, but still, one image is "a part" in a set, so that set must not be in another set
            {
                //comparing pairs of images, if both are in the same groups, the images should
                //not be chosen together
                for (int i = 0; i < images.Count - 1; i++)
                {
                    for (int j = i + 1; j < images.Count; j++)
                    {
                        if (_database._imageGroups.ContainsKey(images[i]._imageData._imageID)
                            && _database._imageGroups.ContainsKey(images[j]._imageData._imageID))
                        {
                            HashSet<int> tmpSet = new HashSet<int>(_database._imageGroups[images[i]._imageData._imageID]);
                            tmpSet.IntersectWith(_database._imageGroups[images[j]._imageData._imageID]);
                            if (tmpSet.Count > 0)
                            {
                                return false;
                            }
                        }
                    }
                }
                //go over image groups and look if they are excluded

                foreach (DeC_ScoredImage image in images)
                {
                    if (_database._imageGroups.ContainsKey(image._imageData._imageID))
                    {
                        HashSet<int> relevantGroups = _database._imageGroups[image._imageData._imageID];
                        foreach (int id in relevantGroups)
                        {
                            // Looking up a group ID that is missing from _imageGroupsEx throws.
                            if (_database._imageGroupsEx[id])
                            {
                                return false; //an image is in an excluded image group
                            }
                        }
                    }
                }
                return true; //no images ids in excluded groups or registered in groups hierarchy
            }

        }
    }
}

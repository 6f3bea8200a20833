/*
 * One node of a folder-move tree. From names a folder under the source parent and To names it
 * under the destination parent. Move recurses through Child, moving leaf folders whole and merging
 * inner folders child by child.
 */
namespace GALVENO.Services.Storage.Branding
{
    using System.IO;
    using IxneDor.Collections;
    using IxneDor.Interfaces;

    public class Redirect
    {
        public string From { get; }
        public string To { get; }
        public Redirect[] Child { get; set; }

        public Redirect(string from, string to)
        {
            From = from;
            To = to;
        }

        public Redirect(string from, string to, params Redirect[] child)
        {
            From = from;
            To = to;
            Child = child;
        }

        internal void Move(IDirectoryManager directory, string fromPath, string toPath)
        {
            try
            {
                var source = Path.Combine(fromPath, From);

                if (!directory.Exists(source))
                {
                    return;
                }

                var destination = Path.Combine(toPath, To);
                
                var destinationExists = directory.Exists(destination);

                // For a leaf, a folder whose destination already exists stays where it is and is
                // not merged.
                if (Child.IsEmpty())
                {
                    if (!destinationExists)
                    {
                        directory.Move(source, destination);    
                    }
                }
                else
                {
                    if (!destinationExists)
                    {
                        directory.CreateDirectory(destination);
                    }

                    // Each child moves from inside source to inside destination. Each child
                    // catches its own failures, so one failing child does not stop its siblings.
                    Child.ForEach(e => e.Move(directory, source, destination));

                    // Source is deleted only after the children have emptied it, so any content
                    // that was not moved is kept.
                    if (!directory.HasItems(source))
                    {
                        directory.Delete(source, true);        
                    }
                }
            }
            catch
            {
                // Ignore
            }
        }
    }
}

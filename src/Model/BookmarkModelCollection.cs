/*
 * An observable list of TargetConfigModel entries, which IpBookmark.GetInfo fills from the
 * bookmark file.
 */
using System.Collections.ObjectModel;

namespace WebGate.Model
{
    class BookmarkModelCollection : ObservableCollection<TargetConfigModel>
    {
    }
}

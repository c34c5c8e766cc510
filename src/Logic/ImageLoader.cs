/*
 * Declares an internal class ImageLoader that has no members at all.
 */
using TordaRa.Data;

namespace TordaRa.Logic {
  internal class ImageLoader {
  }
}

/*
 * Holds nothing yet; declared so that code naming the namespace compiles.
 */
namespace Obsalin.Shared.SocialMedia
{
}

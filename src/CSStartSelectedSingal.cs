/*
 * Signal carrying the chosen CoverPhotoID. CSCoverControl listens to it.
 */
using strange.extensions.signal.impl;

public class CSStartSelectedSingal:Signal<CoverPhotoID>
{

}

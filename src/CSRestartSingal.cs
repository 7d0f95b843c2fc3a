/*
 * Parameterless signal that CSResultPopup dispatches when its close button is pressed.
 */
using strange.extensions.signal.impl;

public class CSRestartSingal:Signal
{

}

/*
 * Sample scheme that adds a single jump binding to the base scheme's settings.
 */
using UnityEngine;
using GartaLio.ObmeLio;

public class CSchemeDemo : CControllerScheme
{
    public Button jump;
}

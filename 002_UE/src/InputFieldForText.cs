/*
 * Subclasses the UiSource InputField without adding any members.
 */
using Assets.Scripts.UI_Scripts.UiTools.UiSource;

public class InputFieldForText : InputField
{}

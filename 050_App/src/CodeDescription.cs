/*
 * Holds a code number and its description as two settable strings, both set through the
 * constructor.
 */
namespace App
{
public sealed class CodeDescription
{
 public CodeDescription(string number, string description)
 {
 SingletonHolder120.Invoke(this, number);
 SlotHolder15.Invoke(this, description);
 }
 private string number;
public string Number { get { return number; } set { number = value; } }
 private string description;
public string Description { get { return description; } set { description = value; } }
}
}

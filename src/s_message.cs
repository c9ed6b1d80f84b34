/*
 * A queued message: a type name with int and string arguments.
 */
using System.Collections;

//消息
public class s_message
{
    public string m_type;
    public ArrayList m_ints = new ArrayList();
    public ArrayList m_string = new ArrayList();
}

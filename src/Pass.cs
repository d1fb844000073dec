/*
 * Models a response of code, msg and an integer data value.
 */
using DrasaZa;

public class Pass  {

    public int code;
    public string msg;
    public int data;
 }

using System.Windows.Forms;
using AsyncSocket;
using System.Security.Cryptography;
using CustomSerializer;
using System.Net.Sockets;

/*
 * A record controller that adds nothing, leaving all behaviour to ShopRecordController.
 */
using WelveNo;

public class RecordNormal : ShopRecordController
{

}

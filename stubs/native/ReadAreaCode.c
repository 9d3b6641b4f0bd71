/* Stand-in for ReadAreaCode.dll: the area code of a tax office code is its province and city part,
 * the four digits after the leading 1 (11101050000 -> 1101). 0 = success. */
#include <string.h>

int ReadAreaCode(const char *swjgdm, char *area)
{
    area[0] = 0;
    if (!swjgdm || strlen(swjgdm) < 5) return -1;
    strncat(area, swjgdm + 1, 4);
    return 0;
}
